// Stand-in for the instrument host framework's self-calibration namespace: only what the RF signal generator plug-in
// names. Self-calibration is not offered by the simulated device, so the configuration holds no attributes.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>Self-calibration driver calls.</summary>
    public interface ISelfCalOperations
    {
    }

    /// <summary>What self-calibration a device offers.</summary>
    public interface ISelfCalCapabilities
    {
    }

    /// <summary>The self-calibration settings of a channel.</summary>
    public interface ISelfCalConfiguration
    {
        ISelfCalConfiguration Duplicate();

        void Configure(InstrumentFramework.IDriverOperations driverOperations, string source, IEnumerable<IAttribute> changedAttributes);

        IEnumerable<IAttribute> CollectSynchronizedAttributes();
    }

    public sealed class SelfCalConfiguration : ISelfCalConfiguration
    {
        public SelfCalConfiguration(ISelfCalCapabilities capabilities, UpdateBehavior updateBehavior)
        {
        }

        public ISelfCalConfiguration Duplicate() => (ISelfCalConfiguration)MemberwiseClone();

        public void Configure(InstrumentFramework.IDriverOperations driverOperations, string source, IEnumerable<IAttribute> changedAttributes)
        {
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes() => Enumerable.Empty<IAttribute>();
    }

    /// <summary>The dialog that starts a self-calibration.</summary>
    public class SelfCalPopupViewModel
    {
        public SelfCalPopupViewModel(ISelfCalCapabilities capabilities, ISelfCalConfiguration configuration, string deviceName, IInstrumentViewModel instrumentViewModel)
        {
            DeviceName = deviceName;
        }

        public string DeviceName { get; }
    }

    /// <summary>The dialog that starts a self-calibration over a range.</summary>
    public class SelfCalRangePopupViewModel : SelfCalPopupViewModel
    {
        public SelfCalRangePopupViewModel(ISelfCalCapabilities capabilities, ISelfCalConfiguration configuration, string deviceName, IInstrumentViewModel instrumentViewModel)
            : base(capabilities, configuration, deviceName, instrumentViewModel)
        {
        }
    }

    public class SelfCalPopupView : Window
    {
        public SelfCalPopupView(SelfCalPopupViewModel viewModel)
        {
            DataContext = viewModel;
            Title = viewModel.DeviceName;
        }
    }

    public class SelfCalRangePopupView : SelfCalPopupView
    {
        public SelfCalRangePopupView(SelfCalRangePopupViewModel viewModel)
            : base(viewModel)
        {
        }
    }
}
