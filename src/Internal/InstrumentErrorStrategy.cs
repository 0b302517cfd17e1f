/*
 * Wraps DebugInstrumentErrorStrategy and adds one case: an error that flattens to
 * InstrumentConfigurationIncompleteException stops the instrument unconditionally and is reported
 * as handled. Every other error, and both other calls, are passed straight to the wrapped
 * strategy.
 */
using System;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal;

internal sealed class InstrumentErrorStrategy : IInstrumentErrorStrategy
{
    public InstrumentErrorStrategy(
        IExceptionTranslator driverExceptionTranslator,
        Debug.IDriverOperations debugDriverOperations,
        IExceptionTranslator instrumentExceptionTranslator)
    {
        _debugInstrumentErrorStrategy = new DebugInstrumentErrorStrategy(
            driverExceptionTranslator,
            debugDriverOperations,
            instrumentExceptionTranslator);
    }

    public bool HandleInstrumentWithError(IInstrument instrument, AggregateException error)
    {
        // The AggregateException is flattened first, so the incomplete-configuration type check
        // sees the underlying exception rather than the aggregate wrapper.
        var exception = NotificationFactory.FlattenException(error);
        if (exception is InstrumentConfigurationIncompleteException)
        {
            instrument.StopInstrumentUnconditionally();
            return true;
        }

        // The original aggregate, not the flattened exception, is handed to the wrapped strategy.
        return _debugInstrumentErrorStrategy.HandleInstrumentWithError(instrument, error);
    }

    public bool UpdateInstrumentErrorHandler(IInstrument instrument)
    {
        return _debugInstrumentErrorStrategy.UpdateInstrumentErrorHandler(instrument);
    }

    public void PreviewUpdateInstrumentWithAction(UpdateBehavior updateBehaviorFlags)
    {
        _debugInstrumentErrorStrategy.PreviewUpdateInstrumentWithAction(updateBehaviorFlags);
    }

    private readonly IInstrumentErrorStrategy _debugInstrumentErrorStrategy;
}
