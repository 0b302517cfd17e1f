/*
 * Backs the force-trigger button. Its command writes the chosen trigger type, then a true force
 * request, into the script configuration's attributes through the instrument. It also records the
 * chosen type so the view can show that type's display text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// ScriptTriggerViewModel.
    /// </summary>
    internal sealed class ScriptTriggerViewModel : BaseViewModel
    {
        private ScriptTriggerType _activeScriptTriggerType;
        /// <summary>
        /// Must contain every ScriptTriggerType that can become active, or
        /// ActiveScriptTriggerTypeString throws KeyNotFoundException.
        /// </summary>
        private readonly IReadOnlyDictionary<ScriptTriggerType, string> _displayStringForScriptTriggerType = new Dictionary<ScriptTriggerType, string>
        {
            { ScriptTriggerType.All, Strings.ForceAllTriggers },
            { ScriptTriggerType.ScriptTrigger0, Strings.ForceScriptTrigger0 },
            { ScriptTriggerType.ScriptTrigger1, Strings.ForceScriptTrigger1 },
            { ScriptTriggerType.ScriptTrigger2, Strings.ForceScriptTrigger2 },
            { ScriptTriggerType.ScriptTrigger3, Strings.ForceScriptTrigger3 },
        };

        public ScriptTriggerViewModel(IInstrumentViewModel instrumentViewModel,
            IScriptGenModeConfiguration scriptGenModeConfiguration,
            Predicate<IInstrument> canExecuteForceTriggerCommand)
        {
            _activeScriptTriggerType = ScriptTriggerType.All;

            IEnumAttribute<ScriptTriggerType> scriptTriggerTypeAttribute = scriptGenModeConfiguration.ScriptTriggerType;
            IBooleanAttribute forceTriggerAttribute = scriptGenModeConfiguration.ForceTrigger;

            ForceTriggerCommand = new RelayCommand(
                commandExecutionHandler: (o) =>
                {
                    // The command parameter must be a boxed ScriptTriggerType; anything else makes
                    // this cast throw.
                    ScriptTriggerType activeTriggerType = (ScriptTriggerType)o;

                    // The type update is sent before the force update, so the chosen type reaches
                    // the instrument ahead of the force request.
                    instrumentViewModel.Instrument.UpdateHardwareWithAction(scriptTriggerTypeAttribute.CreateUpdateAction(activeTriggerType));
                    instrumentViewModel.Instrument.UpdateHardwareWithAction(forceTriggerAttribute.CreateUpdateAction(true));
                    ActiveScriptTriggerType = activeTriggerType;
                },
                canExecute: (o) =>
                {
                    // Enablement rests entirely on the predicate given to the constructor,
                    // evaluated against the current instrument.
                    return canExecuteForceTriggerCommand(instrumentViewModel.Instrument);
                });
        }

        public ICommand ForceTriggerCommand { get; }

        public ScriptTriggerType ActiveScriptTriggerType
        {
            get => _activeScriptTriggerType;
            // Raises notifications for both the type and its display string, because the string is
            // derived from the type and has no setter of its own.
            set
            {
                _activeScriptTriggerType = value;
                NotifyPropertyChanged(nameof(ActiveScriptTriggerType));
                NotifyPropertyChanged(nameof(ActiveScriptTriggerTypeString));
            }
        }

        public string ActiveScriptTriggerTypeString => _displayStringForScriptTriggerType[ActiveScriptTriggerType];
    }
}
