namespace RssCFLExplorer {
    using Microsoft.Feeds.Interop;
    using System.Collections.ObjectModel;

    /*
     * A feed of the store as the page lists it: its name and its entries.
     */
    public class mFeed {
        private string _name;
        private IFeed _feed;
        private ObservableCollection<IFeedItem> _items;

        public IFeed Feed {
            get {
                return this._feed;
            }
            set {
                this._feed = value;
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
        /*
         * The feed's entries in the feed's order, read from the store once on first use.
         */
        public ObservableCollection<IFeedItem> Items {
            get {
                if (this._items == null) {
                    this._items = new ObservableCollection<IFeedItem>();
                    foreach (IFeedItem item in (IFeedsEnum)this._feed.Items) {
                        this._items.Add(item);
                    }
                }
                return this._items;
            }
        }
    }
}
