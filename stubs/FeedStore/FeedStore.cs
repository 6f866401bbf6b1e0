// Stand-in for the Windows feed store (the RSS Platform's COM server), which these machines lack:
// an in-memory store of folders and feeds implementing the project's interop interfaces, so that
// the model (Folder, mFeed) runs in the tests. Not compiled into MyRss, which uses the real store.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Feeds.Interop;

namespace FeedStore
{
    /// <summary>
    /// The store: one root folder, named as the program names it.
    /// </summary>
    public class FeedStoreManager : IFeedsManager
    {
        private readonly FeedFolder _root = new FeedFolder("Rss Folders", null);

        public object RootFolder
        {
            get { return _root; }
        }

        public bool IsSubscribed(string feedUrl)
        {
            return _root.HasFeedWithUrl(feedUrl);
        }
    }

    /// <summary>
    /// A folder of the store; its feeds and subfolders are kept in the order created.
    /// </summary>
    public class FeedFolder : IFeedFolder
    {
        private readonly string _name;
        private readonly FeedFolder _parent;
        private readonly List<IFeed> _feeds = new List<IFeed>();
        private readonly List<IFeedFolder> _subfolders = new List<IFeedFolder>();

        public FeedFolder(string name, FeedFolder parent)
        {
            _name = name;
            _parent = parent;
        }

        public object Feeds
        {
            get { return new FeedsEnum(_feeds); }
        }

        public object Subfolders
        {
            get { return new FeedsEnum(_subfolders); }
        }

        /// <summary>
        /// Throws for a name already used by a feed of this folder, or a url that is no absolute URI.
        /// </summary>
        public object CreateFeed(string feedName, string feedUrl)
        {
            if (_feeds.Exists(f => f.Name == feedName))
            {
                throw new ArgumentException("A feed named " + feedName + " already exists in " + Path);
            }
            Feed feed = new Feed(feedName, new Uri(feedUrl, UriKind.Absolute).AbsoluteUri, this);
            _feeds.Add(feed);
            return feed;
        }

        public object CreateSubfolder(string folderName)
        {
            FeedFolder folder = new FeedFolder(folderName, this);
            _subfolders.Add(folder);
            return folder;
        }

        public bool ExistsSubfolder(string folderName)
        {
            return _subfolders.Exists(f => f.Name == folderName);
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// "Rss Folders/Folder 1": the root's Path is its Name.
        /// </summary>
        public string Path
        {
            get { return _parent == null ? _name : _parent.Path + "/" + _name; }
        }

        /// <summary>
        /// No entry is ever marked read, so every entry counts as unread, the subfolders' included.
        /// </summary>
        public int TotalUnreadItemCount
        {
            get { return TotalItemCount; }
        }

        /// <summary>
        /// The entries of this folder's feeds and of every subfolder's, as the real store counts them.
        /// </summary>
        public int TotalItemCount
        {
            get
            {
                int count = 0;
                foreach (IFeed feed in _feeds)
                {
                    count += feed.ItemCount;
                }
                foreach (IFeedFolder folder in _subfolders)
                {
                    count += folder.TotalItemCount;
                }
                return count;
            }
        }

        public object GetWatcher(FEEDS_EVENTS_SCOPE scope, FEEDS_EVENTS_MASK mask)
        {
            return null;
        }

        internal void Remove(IFeed feed)
        {
            _feeds.Remove(feed);
        }

        internal bool HasFeedWithUrl(string feedUrl)
        {
            return _feeds.Exists(f => f.Url == feedUrl) || _subfolders.Exists(f => ((FeedFolder)f).HasFeedWithUrl(feedUrl));
        }
    }

    /// <summary>
    /// A collection of the store, enumerated as the interop code enumerates IFeedsEnum.
    /// </summary>
    public class FeedsEnum : IFeedsEnum
    {
        private readonly IEnumerable _items;

        public FeedsEnum(IEnumerable items)
        {
            _items = new ArrayList((ICollection)items);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
