using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// The Trigger Header View Model.
    /// </summary>
    internal sealed class TriggerHeaderViewModel : BaseViewModel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerHeaderViewModel"/> class.
        /// </summary>
        /// <param name="attributeUpdater">The attribute updater.</param>
        /// <param name="triggerConfiguration">The trigger configuration.</param>
        /// <param name="forceTriggerCommand">Command to manually force a trigger</param>
        /// <param name="instrumentViewModel">InstrumentViewModel</param>
        public TriggerHeaderViewModel(IAttributeUpdateStrategy attributeUpdater, ITriggerConfiguration triggerConfiguration, ICommand forceTriggerCommand, IInstrumentViewModel instrumentViewModel)
        {
            // The cast requires the concrete InstrumentViewModel; any other IInstrumentViewModel
            // throws here.
            _instrumentViewModel = (InstrumentViewModel)instrumentViewModel;
            StartTriggerType = triggerConfiguration.StartTriggerType.CreateEnumViewModelAttribute(attributeUpdater);
            ForceTriggerCommand = forceTriggerCommand;
            ForceTriggerHelpIdentifier = triggerConfiguration.ForceTrigger.HelpSource.Identifier;

            // Registering the action lists with the instrument view model keeps the trigger type
            // view attribute in step with attribute changes.
            RegisterAttributeActionLists();
        }
        #endregion // Constructor

        #region Properties  
        /// <summary>
        /// Gets the Start Trigger Type.
        /// </summary>
        public IEnumViewModelAttribute StartTriggerType { get; }

        /// <summary>
        /// Gets the command that forces a trigger.
        /// </summary>
        public ICommand ForceTriggerCommand { get; }

        /// <summary>
        /// Gets the help identifier of the force trigger attribute.
        /// </summary>
        public string ForceTriggerHelpIdentifier { get; }
        #endregion //Properties  

        #region Methods
        /// <summary>
        /// Registers the attribute action lists.
        /// </summary>
        private void RegisterAttributeActionLists()
        {
            foreach (IViewModelAttributeActionList list in StartTriggerType.CreateViewModelAttributeActionLists())
            {
                _instrumentViewModel.AddAttributeActionList(list);
            }
        }
        #endregion Methods

        #region Fields
        private readonly InstrumentViewModel _instrumentViewModel;
        #endregion
    }
}
