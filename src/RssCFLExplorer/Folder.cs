/*
 * Wraps one folder of the Windows feed store so it can be data-bound. A folder gets bound either
 * through the FullPath setter, which binds the root, or by its parent's SubFolders. The collection
 * properties are built on first read and then cached. SubFolders and Feeds wrap only direct
 * children, while AllFeeds and AllItems walk the whole subtree through the breadth-first iterator
 * FeedsInFolder. IsExpanded and IsSelected raise PropertyChanged so bound views follow them, and
 * every member that reads the store needs the underlying folder bound first.
 */
namespace RssCFLExplorer {
    using Microsoft.Feeds.Interop;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class Folder : INotifyPropertyChanged {
        private string _name;
        private bool isSelected;
        private bool isExpanded;
        /// <summary>
        /// Underlying feed-store folder. TotalItems, TotalItemsUnread, the FullPath getter and all
        /// collection properties dereference it, so it must be set before any of them is read.
        /// </summary>
        private IFeedFolder _folder;
        /// <summary>
        /// Lazily built caches. Each is filled once on first access and never refreshed, so later
        /// changes in the store are not reflected.
        /// </summary>
        private ObservableCollection<Folder> _subFolders;
        private ObservableCollection<mFeed> _feeds;
        private ObservableCollection<IFeedItem> _allItems;
        private ObservableCollection<mFeed> _allFeeds;

        public Folder() { }

        public IFeedFolder myFolder {
            get {
                return this._folder;
            }
            set {
                this._folder = value;
            }   
        }
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        public bool IsExpanded {
            get {
                return this.isExpanded;
            }
            set {
                this.isExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }
        public bool IsSelected {
            get {
                return this.isSelected;
            }
            set {
                this.isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate being invoked.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        public long TotalItems {
            get {
                return this._folder.TotalItemCount;
            }
        }
        public long TotalItemsUnread {
            get {
                return this._folder.TotalUnreadItemCount;
            }
        }
        //the path of this folder in the feed store; setting it on an unbound folder binds it to the root folder
        public string FullPath {
            get {
                return this._folder.Path;
            }
            set {
                if (this._folder == null) {
                    // Creates the feeds manager through COM from its class id and takes its root
                    // folder. If a folder is already bound, the setter leaves it unchanged, and
                    // the assigned value itself is not stored.
                    IFeedsManager manager = (FeedsManager)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("FAEB54C4-F66F-4806-83A0-805299F5E3AD")));
                    this._folder = (IFeedFolder)manager.RootFolder;
                }
            }
        }
        /*
         *  Recursively retrieve all subscribed feeds in the the par folder.
         */
        public IEnumerable<IFeed> FeedsInFolder(IFeedFolder folder) {
            // Breadth-first walk. The starting folder's feeds are yielded first, then each deeper
            // level in turn. Because this is an iterator, nothing is read from the store until the
            // caller enumerates it.
            Queue<IFeedFolder> foldersLeft = new Queue<IFeedFolder>();
            IFeedFolder current;
            foldersLeft.Enqueue(folder);
            while (foldersLeft.Count > 0) {
                current = foldersLeft.Dequeue();
                foreach (IFeedFolder newFolder in (IFeedsEnum)current.Subfolders) {
                    foldersLeft.Enqueue(newFolder);
                }
                foreach (IFeed feed in (IFeedsEnum)current.Feeds) {
                    yield return feed;
                }
            }
            yield break;
        }
        /*
         * Retrieve the feed entries in this folder (at most 51 per feed) as an ObservableCollection,
         * ordered with the most recently published entries first.
         */
        public ObservableCollection<IFeedItem> AllItems {
            get {
                if (this._allItems == null) {
                    this._allItems = new ObservableCollection<IFeedItem>();
                    IFeedItem firstItem = null;
                    int i;
                    // Keeps the list sorted by PubDate, newest first, by insertion. Each new item
                    // goes before the first existing item that is older than it, or at the end if
                    // there is none. For example, with dates 10, 8, 5 already present, an item
                    // dated 7 lands at index 2, giving 10, 8, 7, 5. Equal dates go after the
                    // existing ones.
                    foreach (IFeed feed in this.FeedsInFolder(this._folder)) {
                        i = 0;
                        foreach (IFeedItem item in (IFeedsEnum)feed.Items) {
                            if (firstItem != null) {
                                int insert = this._allItems.Count;
                                foreach (IFeedItem item2 in this._allItems) {
                                    if (item.PubDate > item2.PubDate) {
                                        insert = this._allItems.IndexOf(item2);
                                        break;
                                    }
                                }
                                this._allItems.Insert(insert, item);
                            } else {
                                firstItem = item;
                                this._allItems.Add(item);
                            }
                            i++;
                            //stop reading this feed after its first entries
                            if (i > 50) {
                                break;
                            } 
                        }
                    }
                }
                return this._allItems;
            }
        }
        public ObservableCollection<mFeed> AllFeeds {
            get {
                if (_allFeeds == null) {
                    _allFeeds = new ObservableCollection<mFeed>();
                    mFeed mfeed;
                    // Unlike Feeds, this walks every feed in the subtree, not only the direct
                    // children.
                    foreach (IFeed feed in this.FeedsInFolder(this._folder)) {
                        mfeed = new mFeed();
                        mfeed.Feed = feed;
                        mfeed.Name = feed.Name;
                        // The value is discarded. Reading Items here only makes that getter run
                        // while the collection is being built.
                        var x = mfeed.Items;
                        _allFeeds.Add(mfeed);
                    }
                }
                return _allFeeds;
            }
        }
        /*
         * recursively retrieve all subfolders in this folder
         */
        public IEnumerable<IFeedFolder> AllSubFolders(IFeedFolder folder) {
            // Yields every folder below the starting one, level by level, but not the starting
            // folder itself. Each folder's Subfolders is enumerated twice: once to queue its
            // children and once to yield them.
            Queue<IFeedFolder> foldersLeft = new Queue<IFeedFolder>();

            foldersLeft.Enqueue(folder);
            while (foldersLeft.Count > 0) {
                IFeedFolder current = foldersLeft.Dequeue();
                foreach (IFeedFolder newFolder in (IFeedsEnum)current.Subfolders) {
                    foldersLeft.Enqueue(newFolder);
                }
                foreach (IFeedFolder thisFolder in (IFeedsEnum)current.Subfolders) {
                    yield return thisFolder;
                }
            }
        }
        /*
         * return the list of feeds in this folder as a collection of type mFeed
         */
        public ObservableCollection<mFeed> Feeds {
            get {
                if (this._feeds == null) {
                    this._feeds = new ObservableCollection<mFeed>();
                    mFeed mfeed;
                    // Only feeds directly in this folder are wrapped. Nested feeds are reached
                    // through SubFolders or AllFeeds.
                    foreach (IFeed feed in (IFeedsEnum)this._folder.Feeds) {
                        mfeed = new mFeed();
                        mfeed.Feed = feed;
                        mfeed.Name = feed.Name;
                        this._feeds.Add(mfeed);
                    }
                }
                return this._feeds;
            }
        }
        /*
         * return all the subfolders in this folder as a collection of type Folder
         */
        public ObservableCollection<Folder> SubFolders {
            get {
                if (this._subFolders == null) {
                    this._subFolders = new ObservableCollection<Folder>();
                    Folder folder;
                    foreach (IFeedFolder feedfolder in (IFeedsEnum)this._folder.Subfolders) {
                        folder = new Folder();
                        // The backing fields are set directly rather than through the properties,
                        // so no PropertyChanged is raised during construction. Each child starts
                        // expanded and unselected, and its own feeds and subfolders load only when
                        // first read.
                        folder._folder = feedfolder;
                        folder.Name = feedfolder.Name;
                        folder.isExpanded = true;
                        folder.isSelected = false;
                        this._subFolders.Add(folder);

                    }
                }
    
                return this._subFolders;
            }
        }
    }
}
