public partial class Root_License_Controls_gaugeSites
{
    protected zalnoRo.WebControls.GaugeBar GaugeBar1;
}
