/*
 * Holds the validation options that DatePicker copies onto its CustomValidator: the enabled flag,
 * the message and the display mode. It takes part in the control's view state through
 * IStateManager by packing the three values into a Triplet. DatePickerValidationSettingsConverter
 * turns it into text and back.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;

namespace zalnoRo.WebControls
{
    [TypeConverter(typeof(DatePickerValidationSettingsConverter))]
    public class DatePickerValidationSettings : IStateManager
    {
        #region private members

        private bool _enableValidation;
        private string _validationMessage;
        private ValidatorDisplay _display;

        private bool _viewStateTracked;
        #endregion

        #region constructors

        /// <summary>
        /// These defaults match the DefaultValue attributes: validation disabled, empty message,
        /// dynamic display.
        /// </summary>
        public DatePickerValidationSettings()
        {
            this._enableValidation = false;
            this._validationMessage = string.Empty;
            this._display = ValidatorDisplay.Dynamic;
        }

        public DatePickerValidationSettings(bool enableValidation, string validationMesssage, ValidatorDisplay display)
        {
            this._enableValidation = enableValidation;
            this._validationMessage = validationMesssage;
            this._display = display;
        }
        #endregion

        #region public properties

        [NotifyParentProperty(true)]
        [Description("Whether to enable validation.")]
        [DefaultValue(false)]
        public bool EnableValidation
        {
            get { return this._enableValidation; }
            set { this._enableValidation = value; }
        }

        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Description("Message displayed when validation fails.")]
        public string ValidationMessage
        {
            get { return this._validationMessage; }
            set { this._validationMessage = value; }
        }

        [DefaultValue(ValidatorDisplay.Dynamic)]
        [NotifyParentProperty(true)]
        [Description("Display behavior of ValidationMessage.")]
        public ValidatorDisplay Display
        {
            set { this._display = value; }
            get { return this._display; }
        }


        #endregion

        #region IStateManager Members

        bool IStateManager.IsTrackingViewState
        {
            get { return _viewStateTracked; }
        }

        /// <summary>
        /// Null state leaves the current values untouched.
        /// </summary>
        void IStateManager.LoadViewState(object state)
        {
            if (state == null)
            {
                return;
            }

            Triplet savedState = (Triplet)state;

            // The slot order Display, EnableValidation, ValidationMessage must match
            // SaveViewState, and each cast throws if a slot holds another type.
            this.Display = (ValidatorDisplay)savedState.First;
            this.EnableValidation = (bool)savedState.Second;
            this.ValidationMessage = (string)savedState.Third;
        }

        object IStateManager.SaveViewState()
        {
            // All three values are returned on every call; the tracking flag is only reported
            // through IsTrackingViewState.
            return new Triplet(Display, 
                EnableValidation, 
                ValidationMessage);
        }

        void IStateManager.TrackViewState()
        {
            // DatePicker calls this when it begins tracking, or when it creates these settings
            // after tracking has started.
            _viewStateTracked = true;
        }

        #endregion
    }
}
