using System.Windows;
using System.Windows.Controls;

namespace RssCFLExplorer
{
    /// <summary>
    /// One feed: the feed that Window1.FeedSelected holds, its entries with Window1.ItemIndex
    /// selected, and the selected entry's description.
    /// </summary>
    public partial class RssFeedPage : System.Windows.Controls.Page
    {
        public RssFeedPage()
        {
            InitializeComponent();

            mFeed feed = new mFeed();
            feed.Feed = ((Window1)Application.Current.MainWindow).FeedSelected;
            FeedName.Text = feed.Feed.Name;
            FeedItems.ItemsSource = feed.Items;
            FeedItems.SelectedIndex = ((Window1)Application.Current.MainWindow).ItemIndex;
        }

        /// <summary>
        /// Goes back in the main window's large frame, as FolderPage does.
        /// </summary>
        private void GoBack(object sender, RoutedEventArgs e)
        {
            Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;

            if (mainFrame.CanGoBack) {
                mainFrame.GoBack();
            }
        }
    }
}
