using System.Windows;

using Microsoft.Feeds.Interop;

namespace RssCFLExplorer
{
    /// <summary>
    /// The main window: TheLargeViewFrame shows the pages, and the window keeps what they share,
    /// the detail choice and the feed and entry last selected.
    /// </summary>
    public partial class Window1 : Window
    {
        public SmartCenter.SmartCenter TheSmartCenter { get; set; }
        public bool HideDetail { get; set; }
        public IFeed FeedSelected { get; set; }
        public int FeedIndexSelected { get; set; }
        public IFeedItem ItemSelected { get; set; }
        public int ItemIndex { get; set; }

        public Window1()
        {
            TheSmartCenter = new SmartCenter.SmartCenter();
            InitializeComponent();
        }
    }
}
