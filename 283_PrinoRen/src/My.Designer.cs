#pragma warning disable 1591

namespace PrinoRen
{
    public static class My
    {
		public static Microsoft.VisualBasic.Devices.Audio Audio = new Microsoft.VisualBasic.Devices.Audio();
		public static Microsoft.VisualBasic.Devices.Clock Clock = new Microsoft.VisualBasic.Devices.Clock();
		public static Microsoft.VisualBasic.Devices.Computer Computer = new Microsoft.VisualBasic.Devices.Computer();
		public static Microsoft.VisualBasic.Devices.ComputerInfo ComputerInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
		public static Microsoft.VisualBasic.Devices.Keyboard Keyboard = new Microsoft.VisualBasic.Devices.Keyboard();
		public static Microsoft.VisualBasic.Devices.Mouse Mouse = new Microsoft.VisualBasic.Devices.Mouse();
		public static Microsoft.VisualBasic.Devices.Network Network = new Microsoft.VisualBasic.Devices.Network();
		public static Microsoft.VisualBasic.Devices.Ports Ports = new Microsoft.VisualBasic.Devices.Ports();
		public static Microsoft.VisualBasic.Devices.ServerComputer ServerComputer = new Microsoft.VisualBasic.Devices.ServerComputer();
    }
}

#pragma warning restore 1591
