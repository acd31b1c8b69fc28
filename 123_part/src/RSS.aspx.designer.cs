public partial class Root_RSS
{
    protected usercontrols_rss rss1;
}
