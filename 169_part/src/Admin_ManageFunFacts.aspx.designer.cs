public partial class Admin_ManageFunFacts
{
    protected Controls_FunFacts_settingsFunFacts SettingsFunFacts1;
    protected Controls_manageFunFacts ManageFunFacts1;
}
