using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Provides a mechanism to view and edit the Visualization of an rf signal generator instrument.
    /// </summary>
    internal sealed class VisualizationViewModel : BaseViewModel, IChannelCollectionObserver, IFinalizeViewModelObserver
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualizationViewModel" /> class.
        /// </summary>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public VisualizationViewModel(InstrumentViewModel instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;

            // The finalize observer lets this view model detach from the channel collection when
            // it is torn down.
            _instrumentViewModel.AddFinalizeObserver(this);

            _instrumentViewModel.Instrument.AddChannelCollectionObserver(this);
        }

        #endregion // Constructor

        #region ChannelViewModel Properties

        /// <summary>
        /// Gets the active channelViewModel that controls the user interface.
        /// </summary>
        public ChannelViewModel ActiveChannelViewModel
        {
            get
            {
                // The first channel view model is the active one; null when there are no channels.
                return ChannelViewModels.FirstOrDefault();
            }
        }

        #endregion

        #region Private Properties

        private IEnumerable<ChannelViewModel> ChannelViewModels
        {
            get
            {
                return _instrumentViewModel.ChannelViewModelManager.ChannelViewModels;
            }
        }

        #endregion

        #region IChannelCollectionObserver implementation
        public void OnAddChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels)
        {
            UpdateViewModelPropertiesForChannels(channels);
        }

        public void OnRemoveChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels)
        {
            // The active channel is re-announced before removal, because removing channels can
            // change which one is first.
            ResetCollections();

            foreach (Channel channel in channels)
            {
                // The indexer throws if a channel was never registered through OnAddChannels or
                // UpdateChannels.
                _instrumentViewModel.RemoveAttributeActionList(_channelViewModelAttributeActionListLookup[channel]);

                _channelViewModelAttributeActionListLookup.Remove(channel);
            }
        }

        public void UpdateChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels)
        {
            UpdateViewModelPropertiesForChannels(channels);
        }
        #endregion

        #region IFinalizeViewModelObserver implementation

        public void FinalizeViewModel()
        {
            _instrumentViewModel.Instrument.RemoveChannelCollectionObserver(this);
        }

        #endregion // IFinalizeViewModelObserver implementation

        #region Methods

        /// <summary>
        /// Collects the attribute notification list for this view model.
        /// </summary>
        /// <param name="channel">The channel.</param>
        public IViewModelAttributeActionList CollectAttributeNotificationList(Channel channel)
        {
            // The channel is not used; each list only raises property change notifications on this
            // view model.
            return AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
        }

        /// <summary>
        /// Resets the ObservableCollections so that they can be rebuilt.
        /// </summary>
        public void ResetCollections()
        {
            NotifyPropertyChanged(nameof(ActiveChannelViewModel));
        }

        private void RegisterAttributeNotificationListsForChannels(IEnumerable<IChannel> channels)
        {
            foreach (Channel channel in channels)
            {
                IViewModelAttributeActionList attributeNotificationList = CollectAttributeNotificationList(channel);

                // Updating the same channel again replaces its list, so the older one is
                // unregistered first.
                if (_channelViewModelAttributeActionListLookup.TryGetValue(channel, out var previousNotificationList))
                {
                    _instrumentViewModel.RemoveAttributeActionList(previousNotificationList);
                }

                _channelViewModelAttributeActionListLookup[channel] = attributeNotificationList;

                _instrumentViewModel.AddAttributeActionList(attributeNotificationList);
            }
        }

        private void UpdateViewModelPropertiesForChannels(IEnumerable<IChannel> channels)
        {
            // Gather attribute notification lists from each channel and add to the view model.
            RegisterAttributeNotificationListsForChannels(channels);

            // Reset the ViewModel Collections.
            ResetCollections();
        }
        #endregion // Methods

        #region Fields
        private readonly InstrumentViewModel _instrumentViewModel;
        private readonly IDictionary<Channel, IViewModelAttributeActionList> _channelViewModelAttributeActionListLookup = new Dictionary<Channel, IViewModelAttributeActionList>();

        #endregion
    }
}
