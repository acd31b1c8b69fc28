namespace DataPaths
{
    public static partial class RootContent
    {
        public const string TopRatedLeftURL = Folder + "/TopRated$Left.htm";
        public const string TopRatedTopURL = Folder + "/TopRated$Top.htm";
        public const string TopRatedBottomURL = Folder + "/TopRated$Bottom.htm";
    }
}
