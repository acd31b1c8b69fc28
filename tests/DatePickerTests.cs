using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.Tests.Host;
using zalnoRo.WebControls;
using Xunit;

namespace MediaLibrarian.Tests
{
    public class DatePickerTests
    {
        private static DatePicker NewPicker(string culture)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            var picker = new DatePicker { ID = "dp" };
            new Page().Controls.Add(picker);
            return picker;
        }

        private static TextBox TextBoxOf(DatePicker picker)
        {
            return (TextBox)picker.FindControl("txtDate");
        }

        [Fact]
        public void AutoFormat_FollowsTheCulture() { WebHost.SetUp.Run(AutoFormat_FollowsTheCultureInWeb); }

        private static void AutoFormat_FollowsTheCultureInWeb()
        {
            var us = NewPicker("en-US");
            us.SelectedDate = new DateTime(2024, 2, 29);
            Assert.Equal("02/29/2024", TextBoxOf(us).Text);
            us.DateFormat = DatePickerDateFormat.ymd;
            Assert.Equal("2024/02/29", TextBoxOf(us).Text);

            var de = NewPicker("de-DE");
            de.SelectedDate = new DateTime(2024, 2, 29);
            Assert.Equal("29.02.2024", TextBoxOf(de).Text);
            Assert.Equal(new DateTime(2024, 2, 29), de.SelectedDate);
        }

        [Fact]
        public void SelectedDate_IsNullForTextOutsideTheFormat() { WebHost.SetUp.Run(SelectedDate_IsNullForTextOutsideTheFormatInWeb); }

        private static void SelectedDate_IsNullForTextOutsideTheFormatInWeb()
        {
            var picker = NewPicker("en-US");
            picker.DateFormat = DatePickerDateFormat.ymd;
            TextBoxOf(picker).Text = "29/02/2024";
            Assert.Null(picker.SelectedDate);
            TextBoxOf(picker).Text = " 2024/02/29 ";
            Assert.Equal(new DateTime(2024, 2, 29), picker.SelectedDate);
        }

        [Fact]
        public void Validator_RejectsADateOutsideTheFormat() { WebHost.SetUp.Run(Validator_RejectsADateOutsideTheFormatInWeb); }

        private static void Validator_RejectsADateOutsideTheFormatInWeb()
        {
            var picker = NewPicker("en-US");
            picker.DateFormat = DatePickerDateFormat.dmy;
            picker.ValidationSettings.EnableValidation = true;
            var validator = (CustomValidator)picker.FindControl("cvDatePicker");
            TextBoxOf(picker).Text = "31/12/2024";
            validator.Validate();
            Assert.True(validator.IsValid);
            TextBoxOf(picker).Text = "12/31/2024";
            validator.Validate();
            Assert.False(validator.IsValid);
        }

        [Fact]
        public void ValidationSettings_ConvertToAndFromText()
        {
            var converter = TypeDescriptor.GetConverter(typeof(DatePickerValidationSettings));
            var settings = (DatePickerValidationSettings)converter.ConvertFrom(null, CultureInfo.InvariantCulture, "True,Bad date,Static");
            Assert.True(settings.EnableValidation);
            Assert.Equal("Bad date", settings.ValidationMessage);
            Assert.Equal(ValidatorDisplay.Static, settings.Display);
            Assert.Equal("True,Bad date,Static", converter.ConvertTo(null, CultureInfo.InvariantCulture, settings, typeof(string)));
            Assert.Throws<ArgumentException>(() => converter.ConvertFrom(null, CultureInfo.InvariantCulture, "True,Bad date"));
        }

        [Fact]
        public void ViewState_KeepsTheValidationSettings()
        {
            var picker = new DatePicker();
            ((IStateManager)picker.ValidationSettings).TrackViewState();
            picker.ValidationSettings.ValidationMessage = "Wrong";
            picker.ValidationSettings.Display = ValidatorDisplay.None;
            object state = ((IStateManager)picker.ValidationSettings).SaveViewState();

            var restored = new DatePickerValidationSettings();
            ((IStateManager)restored).LoadViewState(state);
            Assert.Equal("Wrong", restored.ValidationMessage);
            Assert.Equal(ValidatorDisplay.None, restored.Display);
        }
    }
}
