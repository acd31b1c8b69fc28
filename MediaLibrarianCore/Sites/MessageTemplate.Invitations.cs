namespace MediaLibrarianCore
{
    public partial class MessageTemplate
    {
        public string From { get; set; }

        public string Cc { get; set; }

        public string BCC { get; set; }
    }
}
