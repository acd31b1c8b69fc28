namespace DataPaths
{
    public static partial class RootContent
    {
        public const string ClassifiedLeftURL = Folder + "/Classifieds$Left.htm";
        public const string ClassifiedTopURL = Folder + "/Classifieds$Top.htm";
        public const string ClassifiedBottomURL = Folder + "/Classifieds$Bottom.htm";
    }
}
