public partial class Controls_Subscriptions_gaugeStorage
{
    protected zalnoRo.WebControls.GaugeBar GaugeBar1;
}
