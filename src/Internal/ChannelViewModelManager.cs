/*
 * Keeps one ChannelViewModel per instrument channel by observing the instrument's channel
 * collection. Added or updated channels get new view models, and removed channels are unregistered
 * and dropped. Channel view models are matched to channels by name. Finalization detaches the
 * channel observer.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class ChannelViewModelManager : IChannelCollectionObserver, IFinalizeViewModelObserver
    {
        private readonly InstrumentViewModel _instrumentViewModel;
        private readonly IList<ChannelViewModel> _channelViewModels = new List<ChannelViewModel>();

        public ChannelViewModelManager(InstrumentViewModel instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;
            _instrumentViewModel.AddFinalizeObserver(this);
            _instrumentViewModel.Instrument.AddChannelCollectionObserver(this);
        }

        public IEnumerable<ChannelViewModel> ChannelViewModels => _channelViewModels;

        /// <summary>
        /// Single throws if no view model, or more than one, has the channel's current name.
        /// </summary>
        public ChannelViewModel GetChannelViewModelForChannel(IChannel channel) =>
            _channelViewModels.Single(cvm => cvm.Name == channel.Name.CurrentValue);

        public void OnAddChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels) =>
            CreateChannelViewModels(channels);

        /// <summary>
        /// Each view model unregisters its attribute action lists before removal, so the instrument
        /// view model stops notifying it.
        /// </summary>
        public void OnRemoveChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels)
        {
            foreach (var channel in channels)
            {
                var channelViewModel = _channelViewModels.Single(cvm => cvm.Name == channel.Name.CurrentValue);
                channelViewModel.UnregisterAttributeActionLists();
                _channelViewModels.Remove(channelViewModel);
            }
        }

        /// <summary>
        /// Handled the same way as OnAddChannels: a new view model is created for each channel
        /// passed in.
        /// </summary>
        public void UpdateChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels) =>
            CreateChannelViewModels(channels);

        public void FinalizeViewModel() =>
            _instrumentViewModel.Instrument.RemoveChannelCollectionObserver(this);

        /// <summary>
        /// Each channel is cast to the concrete Channel type. The visualization collections are
        /// reset once after the batch, and only if a visualization view model exists.
        /// </summary>
        private void CreateChannelViewModels(IEnumerable<IChannel> channels)
        {
            foreach (var channel in channels)
            {
                var channelViewModel = new ChannelViewModel((Channel) channel, _instrumentViewModel);
                _channelViewModels.Add(channelViewModel);
            }

            _instrumentViewModel.VisualizationViewModel?.ResetCollections();
        }
    }
}
