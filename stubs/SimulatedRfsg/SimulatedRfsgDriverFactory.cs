// Stand-in for the RF signal generator driver's factory: it hands the host one simulated driver
// session for its device, the device's terminals, the channel-name validator and the translation of the
// driver's errors.
using System;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using InstrumentFrameworkException = NationalInstruments.InstrumentFramework.Debug.InstrumentFrameworkException;

namespace SimulatedRfsg
{
    public sealed class SimulatedRfsgDriverFactory : IDriverFactory, IDriverUtility, INameValidator, IExceptionTranslator
    {
        private const string DriverName = "Simulated RF signal generator driver";

        public SimulatedRfsgDriverFactory(SimulatedRfsgDevice device)
        {
            Driver = new SimulatedRfsgDriver(device);
        }

        /// <summary>The driver session the instrument works through.</summary>
        public SimulatedRfsgDriver Driver { get; }

        public IDriverUtility DriverUtility => this;

        public ITerminalsInformation TerminalsInformation => Driver.Device;

        public IDriverOperations CreateDriverOperations() => Driver;

        public INameValidator CreateNameValidator() => this;

        public IExceptionTranslator CreateDriverExceptionTranslator() => this;

        public string GetDriverName() => DriverName;

        /// <summary>A driver error is reported with the driver's name and its own message.</summary>
        public Exception Translate(Exception exception) => new InstrumentFrameworkException(DriverName + ": " + exception.Message, exception);
    }
}
