// Stand-in for the Windows feed store's feeds and entries: a feed downloads its Url (http or a
// file), reads the RSS 2.0 channel and keeps its entries. Not compiled into MyRss.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Microsoft.Feeds.Interop;

namespace FeedStore
{
    public class Feed : IFeed
    {
        private readonly string _name;
        private readonly FeedFolder _folder;
        private string _url;
        private string _title;
        private string _description;
        private string _link;
        private List<IFeedItem> _items = new List<IFeedItem>();

        public Feed(string name, string url, FeedFolder folder)
        {
            _name = name;
            _url = url;
            _folder = folder;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string Path
        {
            get { return _folder.Path + "/" + _name; }
        }

        public void Delete()
        {
            _folder.Remove(this);
        }

        /// <summary>
        /// Fetches the Url and replaces the entries with the channel's items; throws when the Url
        /// cannot be fetched or holds no RSS channel.
        /// </summary>
        public void Download()
        {
            // This stub accepts only an RSS root with a channel element and throws FormatException
            // for anything else, whereas the Windows RSS Platform also reads Atom feeds.
            XElement channel = XDocument.Load(_url).Root.Element("channel");
            if (channel == null)
            {
                throw new FormatException(_url + " holds no RSS channel");
            }
            List<IFeedItem> items = new List<IFeedItem>();
            foreach (XElement item in channel.Elements("item"))
            {
                string pubDate = (string)item.Element("pubDate");
                items.Add(new FeedItem((string)item.Element("title"), (string)item.Element("link"), (string)item.Element("description"),
                    pubDate == null ? DateTime.MinValue : DateTimeOffset.Parse(pubDate, CultureInfo.InvariantCulture).UtcDateTime, this));
            }
            _title = (string)channel.Element("title");
            _link = (string)channel.Element("link");
            _description = (string)channel.Element("description");
            _items = items;
        }

        public object Items
        {
            get { return new FeedsEnum(_items); }
        }

        public string Title
        {
            get { return _title; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string Link
        {
            get { return _link; }
        }

        public int ItemCount
        {
            get { return _items.Count; }
        }
    }

    public class FeedItem : IFeedItem
    {
        private readonly string _title;
        private readonly string _link;
        private readonly string _description;
        private readonly DateTime _pubDate;
        private readonly Feed _parent;

        public FeedItem(string title, string link, string description, DateTime pubDate, Feed parent)
        {
            _title = title;
            _link = link;
            _description = description;
            _pubDate = pubDate;
            _parent = parent;
        }

        public string Title
        {
            get { return _title; }
        }

        public string Link
        {
            get { return _link; }
        }

        public string Description
        {
            get { return _description; }
        }

        public DateTime PubDate
        {
            get { return _pubDate; }
        }

        public object Parent
        {
            get { return _parent; }
        }
    }
}
