using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Feeds.Interop;

using SmartCenter;
using hp.BRANEREX.UI.Toolkit.Controls;

namespace RssCFLExplorer
{
    /// <summary>
    /// Interaction logic for FolderPage.xaml
    /// </summary>
    public partial class FolderPage : System.Windows.Controls.Page
    {
        // one instance may be reusable during program execution
        public FolderPage() {
                       
            // NOTICE: These bindings only resolve at this time because the Window1.xaml source declared FolderPage.
            this.Resources["FeedSelection"]      = ((Window1)Application.Current.MainWindow).FeedSelected;
            // The page resources are filled from the main window before InitializeComponent, so
            // markup that looks these keys up finds them when the XAML is loaded; moving these
            // lines below it would leave those lookups unresolved.
            this.Resources["FeedIndexSelection"] = ((Window1)Application.Current.MainWindow).FeedIndexSelected;
            this.Resources["ItemSelection"]      = ((Window1)Application.Current.MainWindow).ItemSelected;
            this.Resources["ItemIndexSelection"] = ((Window1)Application.Current.MainWindow).ItemIndex;
         
            // Loads the XAML and wires the named fields; DetailButton is null until this has run,
            // so the label code below must stay after it.
            InitializeComponent();
         
            // The decision to show details lives outside (but it is temporary, so we read it)
            if (((Window1)System.Windows.Application.Current.MainWindow).HideDetail) { 
                // The button names the action a click will perform, so a hidden detail view shows
                // the "show" text and a visible one shows the "hide" text.
                DetailButton.Content = (string)System.Windows.Application.Current.Resources["strRssShowDetail"];
            } else {
                DetailButton.Content = (string)System.Windows.Application.Current.Resources["strRssHideDetail"];
            }
       
        }

        ///<summary>
        /// Entry point to this Page object from miRSS window1.
        /// Expected to have the root folder as a default, but will alternatively 
        /// connect itself to the currently selected folder.
        ///</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FolderPageLoaded(object sender, RoutedEventArgs e)
        {
            // [Note] about tree view behaviors: It turns out that treeview.SelectedItem 
            // is a read-only property. It is the top-level element of the heirarchical
            // data source. Folders?  The suggested solution is to add a property onto
            // the dependency object, so that a session scope is the choice we are left
            // with.

            // Select the Root folder, or the Selected Folder (this is the same thing)
            // because the "root" folder of the miRSS program is actually the SelectedFolder,
            // they are the same thing.
            TreeView tv = this.FolderTree;
            // CurrentItem is the collection view's current position, normally the first top-level
            // folder; when the tree is empty it is null and nothing is selected.
            ItemCollection itemColl = tv.Items;
            Folder itemToExpand = (Folder)itemColl.CurrentItem;
            if (itemToExpand != null) itemToExpand.IsSelected = true;

        }

        /// <summary>
        /// Navigation happens in the main window's large frame rather than this page's own host,
        /// and going back is skipped when the frame has no history.
        /// </summary>
        private void GoBack(object sender, RoutedEventArgs e) {
            SmartCenter.SmartCenter sc = ((Window1)Application.Current.MainWindow).TheSmartCenter;
            Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;

            if (mainFrame.CanGoBack) { 
                mainFrame.GoBack();
            }
        }

        /// <summary>
        /// Flips the shared HideDetail flag and refreshes the frame so the item template selector
        /// runs again and picks the other template for every row.
        /// </summary>
        private void GoToChangeDetailView(object sender, RoutedEventArgs e) {
            //Reverse and re-create
            if (((Window1)Application.Current.MainWindow).HideDetail) ((Window1)Application.Current.MainWindow).HideDetail = false; else ((Window1)Application.Current.MainWindow).HideDetail = true;

            SmartCenter.SmartCenter sc = ((Window1)Application.Current.MainWindow).TheSmartCenter;
            Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
            mainFrame.Refresh() ; // just a redraw, another page won't be back-stacked
       
        }
              
        /// <summary>
        /// The main body is collapsed and the dialog is made hit-testable so touches reach it;
        /// focus goes to the parent folder box first, which selects its text.
        /// </summary>
        private void GoToAddFolder(object sender, RoutedEventArgs e) {
            // Place and show the Add Folder control
            // hide the main body page
            MainBodyControlContainer.Visibility = System.Windows.Visibility.Collapsed;
            AddFolder.IsHitTestVisible = true; // ;-)
            AddToFolderName.Focus();
        }

        /// <summary>
        /// Runs when the hide storyboard ends, so the main body only reappears after the dialog
        /// animation has finished.
        /// </summary>
        private void HideAddFolderDialogSB_Completed(object sender, EventArgs e) {
            //hide the AddFolder dialog and make the main body page visible
            MainBodyControlContainer.Visibility = System.Windows.Visibility.Visible;
        }
        private void CancelNewFolder_Click(object sender, RoutedEventArgs e) {
            // Hide the Add folder control
            AddFolder.IsHitTestVisible = false; // ;-)

        }

        /// <summary>
        /// Breadth-first search over the whole folder tree below rf, comparing each subfolder's
        /// full path, such as "Rss Folders/Folder 1", to path. rf itself is never compared, and the
        /// result is null when no subfolder matches.
        /// </summary>
        private IFeedFolder GetSubFolderIfExists(IFeedFolder rf, string path) {
            // Think of this as a reverse tree search in some respects, actually a classic tree traversal
            // conceptually, we're looking for the node with the ith layer "child" to match a value in the path

            Queue<IFeedFolder> queue = new Queue<IFeedFolder>();
            queue.Enqueue(rf);
            
            while(queue.Count > 0) {
                IFeedFolder fMatch = queue.Dequeue();

                // Every child is queued before the children are compared, so the Subfolders
                // collection is enumerated twice per folder.
                foreach (IFeedFolder sf in (IFeedsEnum)fMatch.Subfolders) 
                    queue.Enqueue(sf);

                foreach (IFeedFolder sff in (IFeedsEnum)fMatch.Subfolders) {
                // IFolder.Path() return format: "Rss Folders/Folder 1"
                    if (sff.Path == path) return sff;
                }
            }
            return null;
        }

        /// <summary>
        /// A click is acted on only while the dialog accepts input. Every path through this
        /// handler, including an empty name, a duplicate name or an unknown parent, ends with the
        /// dialog disabled.
        /// </summary>
        private void ConfirmNewFolder_Click(object sender, RoutedEventArgs e) {
            // If the Add Folder _AND_ New Folder textboxes are populated, inject a folder
            // Hide the Add folder control
            if (AddFolder.IsHitTestVisible) { //Process the input data only when the input dialog is visible
                string parentName = AddToFolderName.Text; // ;-)
                string folderName = NewFolderName.Text; 

                //Collect an Interop Handle
                IFeedsManager manager = new FeedsManager();
                IFeedFolder rootFolder = (IFeedFolder)manager.RootFolder;  
                IFeedFolder parentFolder = null;

                // An empty parent or the literal root name both mean the store's root folder; any
                // other text must be a full path found by the search below.
                if ( parentName == "" || parentName == "Rss Folders") {
                    // The user did not specify a directory. or it's the root
                    parentFolder = rootFolder;
                } else {
                    // The folder is pointing at a subfolder. 
                    // So recursively search for that folderpath...
                    parentFolder = GetSubFolderIfExists(rootFolder, parentName);
                }

                if (parentFolder != null) {
                    // we _should_  branch create a new subfolder within this folder UNLESS it already exists..
                    if (folderName == "") {
                        // proper cancellation. there is no name to enter. so quit doing stuff
                    } else {
                        if (parentFolder.ExistsSubfolder(folderName)) {
                            // proper cancellation. this folder already exists.
                        } else {
                            // The folder is created in the system feed store; the page has no
                            // binding to the store, so it is redrawn by hand afterwards.
                            parentFolder.CreateSubfolder(folderName);
   
                            AddFolder.IsHitTestVisible = false; // ;-)

                            // in absence of a databind hook, redraw the page now.
                            Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
                            mainFrame.Refresh();
                        }
                    }
                }
                AddFolder.IsHitTestVisible = false; // ;-)
            }
        } // ConfirmNewfolder_Click()

        private void GoToAddFeed(object sender, RoutedEventArgs e) {
            // hide the main body page
            MainBodyControlContainer.Visibility = System.Windows.Visibility.Collapsed;
            AddFeed.IsHitTestVisible = true; // ;-)
            AddFeedToFolderName.Focus();
        }

        private void HideAddFeedDialogSB_Completed(object sender, EventArgs e) {
            // hide the AddFeed dialog and make the main body page visible
            MainBodyControlContainer.Visibility = System.Windows.Visibility.Visible;
        }
        private void CancelNewFeed_Click(object sender, RoutedEventArgs e) {
            // Hide the Add feed control
            AddFeed.IsHitTestVisible = false; // ;-)
        }

        /// <summary>
        /// Same gating as the folder dialog: input is used only while the dialog is hit-testable,
        /// and the dialog is always disabled on exit.
        /// </summary>
        private void ConfirmNewFeed_Click(object sender, RoutedEventArgs e) {
            if (AddFeed.IsHitTestVisible) {
            // If the Add Feed AND New Feed textboxes are populated, inject a feed
            // Hide the Add Feed control
                string parentName = AddFeedToFolderName.Text; // ;-)
                string feedUrl    = NewFeedUrlName.Text; 
                string feedName   = NewFeedName.Text; 

                //Collect an Interop Handle
                IFeedsManager manager = new FeedsManager();
                IFeedFolder rootFolder = (IFeedFolder)manager.RootFolder;
                IFeedFolder parentFolder = null;

                if (parentName == "" || parentName == "Rss Folders") {
                    // The user did not specify a directory. or it's the root
                    parentFolder = rootFolder;
                } else {
                    // The folder is pointing at a subfolder. 
                    // So recursively search for that folderpath...
                    parentFolder = GetSubFolderIfExists(rootFolder, parentName);
                }

                if (parentFolder != null) {
                    // We know the Parent Folder exists, so we should branch create a new feed within this folder
                    // UNLESS it is already subscribed.
                    if (feedName == "") {
                        // proper cancellation. there is no name to enter. so quit doing stuff
                    } else {
                        if (feedUrl == "") {
                            // proper cancellation. there is no path to enter. so quit doing stuff
                            
                        } else {
                            // populate a feed url and inject it without further validation.

                            // Without a scheme, http:// is assumed
                            if (!(feedUrl.StartsWith("http://")  ||  feedUrl.StartsWith("https://"))) {
                                feedUrl = "http://" + feedUrl;
                                NewFeedUrlName.Text = feedUrl; // For another chance use
                            }

                            // The subscription check covers the whole store, so a URL already
                            // subscribed in any folder is not added again.
                            if (manager.IsSubscribed(feedUrl)) {
                                // proper cancellation. this feed already exists.
                            } else {
                                IFeed newfeed = null;
                                try {
                                    // Creation failures such as a malformed URL are shown to the user
                                    // and leave newfeed null, so nothing more happens for that input.
                                    newfeed = (IFeed)parentFolder.CreateFeed(feedName, feedUrl);
                                } catch (Exception ex) {
                                    MessageBox.Show(ex.Message);
                                }

                                if (newfeed != null) {
                                    try {
                                        // A download failure lands in the catch, which deletes the
                                        // newly created feed, so a feed is kept only if its first
                                        // download succeeded.
                                        newfeed.Download();
                                        AddFeed.IsHitTestVisible = false; // ;-)

                                        // in absence of a databind hook, redraw the page now.
                                        Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
                                        mainFrame.Refresh();
                                    } catch {
                                         // A feed that could not be downloaded is removed again.
                                         newfeed.Delete();
                                    }
                                } // else, couldn't create the feed. Maybe the URL structure is invalid.
                            } // ELSE: the URL doesn't already exist in the subscribed feeds anywhere
                        } // ELSE: There is a URL to work with
                    } // ELSE: there IS a name to work with
                } // if the parent folder exists, try creating a feed in it
                AddFeed.IsHitTestVisible = false; // ;-)
            } // if the Add Feed dialog is visible, do whatever.
        } // ConfirmNewfeed_Click()

        /// <summary>
        /// Refreshing the frame reloads this page so the tree and the lists bind to the store
        /// again.
        /// </summary>
        private void GoToUpdate(object sender, RoutedEventArgs e) {
            // anything that is down listbindable clicks the Update button for this page
            Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
            mainFrame.Refresh();
        }

        // Called from Uri of notify and strip panel
        private void ItemSelected(object sender, hp.BRANEREX.UI.Toolkit.Controls.SelectionChangedEventArgs e)
        {
            DirectManipulationListSelector selector = (DirectManipulationListSelector)sender;
            // Selected items are feed items here; the parent feed becomes the current feed, with
            // its index reset to 0, before the feed page is opened with the item.
            IFeedItem item = (IFeedItem)selector.SelectedItem;
            if (item != null)
            {
                // Store the item whenever it's selected
               ((Window1)Application.Current.MainWindow).ItemSelected = item;
               ((Window1)Application.Current.MainWindow).ItemIndex = selector.SelectedIndex;

               ((Window1)Application.Current.MainWindow).FeedSelected = (IFeed)item.Parent;
               ((Window1)Application.Current.MainWindow).FeedIndexSelected = 0;

               Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;

                // Post extra navigation event for current page container
                mainFrame.Navigate(new Uri("RssFeedPage.xaml",
                   UriKind.Relative), item);
            }
        }

        // Called from Uri of notify and strip panel
        private void FeedSelected(object sender, hp.BRANEREX.UI.Toolkit.Controls.SelectionChangedEventArgs e)
        {
            DirectManipulationListSelector selector = (DirectManipulationListSelector)sender;
            // This list holds mFeed wrappers; selecting one clears the current item and stores the
            // wrapped feed and its position before navigating.
            mFeed feed = (mFeed)selector.SelectedItem;
            if (feed != null)
            {
                // Store the feed whenever it's selected
                ((Window1)Application.Current.MainWindow).ItemSelected = null ;
                ((Window1)Application.Current.MainWindow).ItemIndex = 0;

                ((Window1)Application.Current.MainWindow).FeedSelected = feed.Feed;
                ((Window1)Application.Current.MainWindow).FeedIndexSelected = selector.SelectedIndex;
                Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;

                // Post extra navigation event for current page container
                mainFrame.Navigate(new Uri("RssFeedPage.xaml",
                   UriKind.Relative), feed);
            }
        }
    }

    public class TaskListDataTemplateSelector : DataTemplateSelector {

        /// <summary>
        /// Chooses the template from the page currently shown in the main frame, so that page must
        /// define both "myRssItem" and "myRssItemDetail" in its resources.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
             Frame mainFrame = ((Window1)Application.Current.MainWindow).TheLargeViewFrame;
             Page curPage = (Page)mainFrame.Content;

             DataTemplate dt = null; 
             if (((Window1)Application.Current.MainWindow).HideDetail) {
                dt = (DataTemplate) curPage.Resources["myRssItem"];
             } else {
                 dt = (DataTemplate) curPage.Resources["myRssItemDetail"];
             }
             return dt;
        }
     }

    public class DefaultSelectedTextBox : TextBox {
        private bool _firstFocus;
        
        /// <summary>
        /// Keeps the standard TextBox style for this subclass, so it looks the same as a plain
        /// TextBox.
        /// </summary>
        static DefaultSelectedTextBox() {
            // Override the metadata afforded by TextBox. Post in metadata scope any addl event handling 
            // required specifically for DefaultSelectedTextBox. 
            // In particular, SelectAll() does not work at the OnGotFocus event, the widget is not in all-selected state yet.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DefaultSelectedTextBox), new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        protected override void OnGotFocus(RoutedEventArgs e) {
            this.SelectAll();
            _firstFocus = true;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The mouse-up that follows the focusing click would otherwise put the caret at the click
        /// point, so the text is selected once more only on that first mouse-up.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e) {
            //    Initial press puts the input focuse into the text box, 
            //       and this flag change represents the opportunity to have special behavior in this case

            if (_firstFocus) {
                this.SelectAll();
                _firstFocus = false;
            }
            base.OnMouseUp(e);
        }
    } // class defaultSelectedTextbox

} // namespace
