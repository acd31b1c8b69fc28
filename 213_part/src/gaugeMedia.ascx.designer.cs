public partial class Controls_Subscriptions_gaugeMedia
{
    protected zalnoRo.WebControls.GaugeBar GaugeBar1;
}
