/*
 * Browses the Windows RSS feed store's folders, lets the user add folders and feeds, and opens a
 * chosen feed or item. The selection state lives on the main window (Window1), so it outlives this
 * page and other pages can read it. The add-folder and add-feed dialogs open and close by flipping
 * their IsHitTestVisible flag, and the main body is hidden while a dialog is up. Each confirm
 * handler finds its target folder from the feeds root, creates the folder or feed through the
 * Feeds API and refreshes the large-view frame. Selecting an item or a feed records it on Window1
 * and navigates that frame to RssFeedPage.xaml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Hp.SmartCenter;
using Hp.TouchSmart;
using Hp.TouchSmart.Smartlet;

using Microsoft.Feeds.Interop;
using hp.BRANEREX.UI.Toolkit.Controls;


namespace RssCFLExplorer
{
    /// <summary>
    /// Interaction logic for FolderPage.xaml
    /// </summary>
    public partial class FolderPage : System.Windows.Controls.Page
    {
        public FolderPage()
        {
            // The main window's current selections are copied into page resources before
            // InitializeComponent, so they already exist when the page's markup is loaded.
            this.Resources["FeedSelection"] = ((Window1)Application.Current.MainWindow).FeedSelected;
            this.Resources["FeedIndexSelection"] = ((Window1)Application.Current.MainWindow).FeedIndexSelected;
            this.Resources["ItemSelection"] = ((Window1)Application.Current.MainWindow).ItemSelected;
            this.Resources["ItemIndexSelection"] = ((Window1)Application.Current.MainWindow).ItemIndex;

            InitializeComponent();
            // The button shows the action a click will take: while detail is hidden it offers to
            // show it, and the other way round.
            if (((Window1)Application.Current.MainWindow).HideDetail == true)
            {
                DetailButton.Content = (string)Application.Current.Resources["strRssShowDetail"];
            }
            else
            {
                DetailButton.Content = (string)Application.Current.Resources["strRssHideDetail"];
            }
        }
        private void FolderPageLoaded(object sender, RoutedEventArgs e)
        {
            TreeView tree = FolderTree;
            ItemCollection items = tree.Items;
            // CurrentItem is null when the tree has no folders, and then nothing is selected.
            Folder firstItem = (Folder)items.CurrentItem;
            if (firstItem != null)
            {
                firstItem.IsSelected = true;
            }
        }
        private void GoBack(object sender, RoutedEventArgs e)
        {
            SmartCenterWindow scw = ((Window1)Application.Current.MainWindow).TheSmartCenter;
            Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
            // With no journal history the click does nothing.
            if (f.CanGoBack)
            {
                f.GoBack();
            }
        }
        private void GoToChangeDetailView(object sender, RoutedEventArgs e)
        {
            // Flips the shared HideDetail flag; the frame refresh below reloads the current
            // content so the new value is picked up, including the button label set in the
            // constructor.
            if (((Window1)Application.Current.MainWindow).HideDetail == true)
            {
                ((Window1)Application.Current.MainWindow).HideDetail = false;
            }
            else
            {
                ((Window1)Application.Current.MainWindow).HideDetail = true;
            }

            SmartCenterWindow scw = ((Window1)Application.Current.MainWindow).TheSmartCenter;
            Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
            f.Refresh();
        }
        private void GoToAddFolder(object sender, RoutedEventArgs e)
        {
            // The main body stays hidden until HideAddFolderDialogSB_Completed makes it visible
            // again.
            MainBodyControlContainer.Visibility = Visibility.Hidden;
            AddFolder.IsHitTestVisible = true;
            AddToFolderName.Focus();
        }
        private void HideAddFolderDialogSB_Completed(object sender, EventArgs e)
        {
            MainBodyControlContainer.Visibility = Visibility.Visible;
        }
        private void CancelNewFolder_Click(object sender, RoutedEventArgs e)
        {

            // Cancelling only turns hit testing off, which also makes a later confirm click a
            // no-op through its guard.
            AddFolder.IsHitTestVisible = false;
        }
        /// <summary>
        /// Breadth-first search below the given folder for a subfolder whose Path equals the text
        /// exactly (case-sensitive); the starting folder itself is never compared. With root
        /// children A and B and A's child C, the order is: dequeue root, queue A and B, test A and
        /// B; dequeue A, queue C, test C. It returns the first match in that order, or null if none
        /// matches.
        /// </summary>
        IFeedFolder GetSubFolderIfExists(IFeedFolder rf, string path)
        {
            Queue<IFeedFolder> qList = new Queue<IFeedFolder>();
            qList.Enqueue(rf);

            while (qList.Count > 0)
            {
                IFeedFolder t = qList.Dequeue();
                foreach (IFeedFolder f in (IFeedsEnum)t.Subfolders)
                {
                    qList.Enqueue(f);
                }
                foreach (IFeedFolder f in (IFeedsEnum)t.Subfolders)
                {
                    if (f.Path == path)
                    {
                        return f;
                    }
                }
            }
            return null;
        }
        private void ConfirmNewFolder_Click(object sender, RoutedEventArgs e)
        {
            //This is so when the hidefolder animation completes, we don't end up with another folder.
            if (this.AddFolder.IsHitTestVisible == true)
            {
                // Both names come straight from the dialog's text boxes with no trimming, so stray
                // spaces become part of the lookup and the new name.
                string addToFolderName = this.AddToFolderName.Text;
                string newFolderName = this.NewFolderName.Text;
                IFeedsManager feedsManager = new FeedsManager();
                IFeedFolder rootFolder = (IFeedFolder)feedsManager.RootFolder;
                IFeedFolder myFolder = null;

                // An empty target or the literal root label "Rss Folders" means the root folder;
                // any other text must match a subfolder path.
                if (addToFolderName == "" || addToFolderName == "Rss Folders")
                {
                    myFolder = rootFolder;
                }
                else
                {
                    myFolder = GetSubFolderIfExists(rootFolder, addToFolderName);
                }
                // The folder is created only when the target exists, the name is non-empty and no
                // subfolder of that name exists yet; otherwise the dialog just closes with no
                // message.
                if ((myFolder != null) && (newFolderName != "") && (myFolder.ExistsSubfolder(newFolderName) == false))
                {
                    IFeedFolder t = (IFeedFolder)myFolder.CreateSubfolder(newFolderName);
                    AddFolder.IsHitTestVisible = false;

                    Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
                    f.Refresh();
                }
                // Runs on success and on rejection alike, so every confirm click closes the
                // dialog.
                AddFolder.IsHitTestVisible = false;
            }
        }
        private void GoToAddFeed(object sender, RoutedEventArgs e)
        {
            MainBodyControlContainer.Visibility = Visibility.Hidden;
            AddFeed.IsHitTestVisible = true;
            AddFeedToFolderName.Focus();
        }
        private void HideAddFeedDialogSB_Completed(object sender, EventArgs e)
        {
            MainBodyControlContainer.Visibility = Visibility.Visible;
        }
        private void CancelNewFeed_Click(object sender, RoutedEventArgs e)
        {

            AddFeed.IsHitTestVisible = false;
        }
        private void ConfirmNewFeed_Click(object sender, RoutedEventArgs e)
        {
            //This is so when the hidefeed animation completes, we don't end up with another feed.
            if (this.AddFeed.IsHitTestVisible == true)
            {
                string addToFolderName = this.AddFeedToFolderName.Text;
                string newFeedUrlName = this.NewFeedUrlName.Text;
                string newFeedName = this.NewFeedName.Text;

                IFeedsManager feedsManager = new FeedsManager();
                IFeedFolder rootFolder = (IFeedFolder)feedsManager.RootFolder;
                IFeedFolder myFolder = null;

                // The same rule as in ConfirmNewFolder_Click picks the destination folder.
                if (addToFolderName == "" || addToFolderName == "Rss Folders")
                {
                    myFolder = rootFolder;
                }
                else
                {
                    myFolder = GetSubFolderIfExists(rootFolder, addToFolderName);
                }
                if (myFolder != null && newFeedName != "" && newFeedUrlName != "")
                {
                    if (!(newFeedUrlName.StartsWith("http://") || newFeedUrlName.StartsWith("https://")))
                    {
                        newFeedUrlName = "http://" + newFeedUrlName;
                        this.NewFeedUrlName.Text = newFeedUrlName;
                    }
                    // A URL that is already subscribed anywhere is skipped without a message.
                    if (feedsManager.IsSubscribed(newFeedUrlName) == false)
                    {
                        IFeed t = null;
                        // A failed CreateFeed is shown to the user, and t stays null so nothing
                        // further happens.
                        try
                        {
                            t = (IFeed)myFolder.CreateFeed(newFeedName, newFeedUrlName);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        if (t != null)
                        {
                            // If the first download throws, the just-created feed is deleted
                            // again, so a feed that cannot be fetched is not left subscribed. This
                            // failure shows no message, and the dialog is still closed below.
                            try
                            {
                                t.Download();
                                AddFeed.IsHitTestVisible = false;

                                Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
                                f.Refresh();
                            }
                            catch
                            {
                                t.Delete();
                            }
                        }
                    }
                }
                AddFeed.IsHitTestVisible = false;
            }
        }
        private void GoToUpdate(object sender, RoutedEventArgs e)
        {
            // Reloads the current frame content, so the page is rebuilt from the feed store's
            // current state.
            Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
            f.Refresh();
        }
        private void ItemSelected(object sender, hp.BRANEREX.UI.Toolkit.Controls.SelectionChangedEventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to a
            // DirectManipulationListSelector whose entries are IFeedItem objects.
            DirectManipulationListSelector d = (DirectManipulationListSelector)sender;
            IFeedItem iFeedItem = (IFeedItem)d.SelectedItem;
            if (iFeedItem != null)
            {
                ((Window1)Application.Current.MainWindow).ItemSelected = iFeedItem;
                ((Window1)Application.Current.MainWindow).ItemIndex = d.SelectedIndex;
                ((Window1)Application.Current.MainWindow).FeedSelected = (IFeed)iFeedItem.Parent;
                ((Window1)Application.Current.MainWindow).FeedIndexSelected = 0;

                Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
                f.Navigate(new Uri("RssFeedPage.xaml", UriKind.Relative), iFeedItem);
            }
        }
        private void FeedSelected(object sender, hp.BRANEREX.UI.Toolkit.Controls.SelectionChangedEventArgs e)
        {
            DirectManipulationListSelector d = (DirectManipulationListSelector)sender;
            // Here the list entries are mFeed wrappers, not IFeed objects, and the wrapped feed is
            // read through its Feed property.
            mFeed mfeed = (mFeed)d.SelectedItem;
            if (mfeed != null)
            {
                ((Window1)Application.Current.MainWindow).ItemSelected = null;
                ((Window1)Application.Current.MainWindow).ItemIndex = 0;
                ((Window1)Application.Current.MainWindow).FeedSelected = mfeed.Feed;
                ((Window1)Application.Current.MainWindow).FeedIndexSelected = d.SelectedIndex;

                Frame f = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
                f.Navigate(new Uri("RssFeedPage.xaml", UriKind.Relative), mfeed);
            }
        }
    }
}
