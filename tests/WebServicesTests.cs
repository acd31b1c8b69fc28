using System;
using System.Linq;
using AjaxControlToolkit;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The web services of 002, called as the script services are.
    /// </summary>
    public class WebServicesTests
    {
        [Fact]
        public void SlideShow_GivesTheSlidesOfTheKnownMediaInOrder()
        {
            WebHost.SetUp.Run(SlideShow_GivesTheSlidesOfTheKnownMediaInOrderInWeb);
        }

        private static void SlideShow_GivesTheSlidesOfTheKnownMediaInOrderInWeb()
        {
            var first = new Media { MediaID = Guid.NewGuid(), Title = "Lake", Description = "At dawn", FilePath = "~/media/lake.jpg" };
            var second = new Media { MediaID = Guid.NewGuid(), Description = "No file yet" };
            MediaManager.Instance.Save(first);
            MediaManager.Instance.Save(second);

            Slide[] slides = new SlideShowWebService().GetSlides(String.Join(";", second.MediaID, "not-an-id", Guid.NewGuid(), first.MediaID));
            Assert.Equal(new[] { "/Pictures/EmptyPhoto.png", "/media/lake.jpg" }, slides.Select(s => s.ImagePath).ToArray());
            Assert.Equal(new[] { "", "Lake" }, slides.Select(s => s.Name).ToArray());
            Assert.Null(new SlideShowWebService().GetSlides(""));
        }

        [Fact]
        public void SaveThumbnailsOrder_NumbersTheMediaInTheGivenOrder()
        {
            WebHost.SetUp.Run(SaveThumbnailsOrder_NumbersTheMediaInTheGivenOrderInWeb);
        }

        private static void SaveThumbnailsOrder_NumbersTheMediaInTheGivenOrderInWeb()
        {
            var a = new Media { MediaID = Guid.NewGuid(), Order = 5 };
            var b = new Media { MediaID = Guid.NewGuid(), Order = 9 };
            MediaManager.Instance.Save(a);
            MediaManager.Instance.Save(b);
            new WebMethods().SaveMediaThumbnailsOrder(new[] { b.MediaID.ToString(), "bad", a.MediaID.ToString() });
            Assert.Equal(0, MediaManager.Instance.Retrieve(b.MediaID).Order);
            Assert.Equal(2, MediaManager.Instance.Retrieve(a.MediaID).Order);
        }

        [Fact]
        public void Proxy_FetchesOnlyHttpAddressesOutsideThisMachine()
        {
            WebHost.SetUp.Run(Proxy_FetchesOnlyHttpAddressesOutsideThisMachineInWeb);
        }

        private static void Proxy_FetchesOnlyHttpAddressesOutsideThisMachineInWeb()
        {
            Assert.Throws<ArgumentException>(() => new Proxy().GetString("file:///etc/passwd", 1));
            Assert.Throws<ArgumentException>(() => new Proxy().GetString("not a url", 1));
            Assert.Throws<ArgumentException>(() => new Proxy().GetString("http://127.0.0.1:9/feed.json", 1));
            Assert.Throws<ArgumentException>(() => new Proxy().GetString("http://localhost:9/feed.json", 1));
        }
    }
}
