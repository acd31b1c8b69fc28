using System;
using System.Globalization;
using System.Threading;
using zalnoRo.WebControls;
using Xunit;

namespace MediaLibrarian.Tests
{
    public class DatePickerTests
    {
        [Fact]
        public void SelectedDate_RoundTripsInTheChosenFormat()
        {
            var picker = new DatePicker { DateFormat = DatePickerDateFormat.ymd };
            picker.SelectedDate = new DateTime(2024, 2, 29);
            Assert.Equal(new DateTime(2024, 2, 29), picker.SelectedDate);
        }
    }
}
