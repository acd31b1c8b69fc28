using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// Validator for a CheckBoxList: valid when at least MinimumNumberOfSelectedCheckBoxes of its
    /// items are ticked. Validation runs on the server only.
    /// </summary>
    public class CheckBoxListValidator : BaseValidator {

        public CheckBoxListValidator() {
            // There is no client-side evaluation function for a check box list.
            EnableClientScript = false;
        }

        #region Editor properties

        /// <summary>Least number of items that must be ticked for the list to be valid.</summary>
        [Category("Behavior"),
        Description("Least number of items that must be ticked for the list to be valid."),
        DefaultValue(1),
        ]
        public int MinimumNumberOfSelectedCheckBoxes {
            get {
                object o = ViewState["MinimumNumberOfSelectedCheckBoxes"];
                if (o != null)
                    return (int)o;
                return 1;
            }
            set {
                ViewState["MinimumNumberOfSelectedCheckBoxes"] = value;
            }
        }

        #endregion

        /// <summary>
        /// The standard check asks for a ValidationProperty on the validated control; here the
        /// control only has to be a CheckBoxList.
        /// </summary>
        protected override bool ControlPropertiesValid() {
            if (string.IsNullOrEmpty(ControlToValidate))
                throw new HttpException(string.Format("The ControlToValidate property of '{0}' cannot be blank.", ID));

            if (!(FindControl(ControlToValidate) is CheckBoxList))
                throw new HttpException(string.Format("Unable to find CheckBoxList '{0}' referenced by the ControlToValidate property of '{1}'.", ControlToValidate, ID));

            return true;
        }

        protected override bool EvaluateIsValid() {
            CheckBoxList list = (CheckBoxList)FindControl(ControlToValidate);

            int selected = 0;
            foreach (ListItem item in list.Items) {
                if (item.Selected)
                    selected++;
            }
            return selected >= MinimumNumberOfSelectedCheckBoxes;
        }
    }
}
