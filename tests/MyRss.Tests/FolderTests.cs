/*
 * Tests RssCFLExplorer's Folder model against the in-memory FeedStore. Each test builds a tree of
 * folders and feeds under an empty root, binds a new Folder to that root through myFolder, and
 * checks the lists and counts it exposes. Feeds are read from temporary RSS files whose entries
 * are dated a whole number of days after Day, so each expected order follows from those day
 * offsets. xUnit creates a new FolderTests for every test, so no store is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FeedStore;
using Microsoft.Feeds.Interop;
using RssCFLExplorer;
using Xunit;

namespace MyRss.Tests
{
    public class FolderTests
    {
        private static readonly DateTime Day = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The field initializer runs once per test instance, which gives each test its own store.
        /// </summary>
        private readonly IFeedFolder _root = (IFeedFolder)new FeedStoreManager().RootFolder;

        // A feed in the folder, downloaded from an RSS file with an entry for each (title, days after Day).
        private static IFeed AddFeed(IFeedFolder folder, string name, params (string Title, int Day)[] entries)
        {
            // The Guid keeps the file names of separate calls from clashing in the shared temp
            // folder.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // The channel has only a title, so the entries' links and descriptions are null. The
            // pubDate uses the "R" format, which Download reads back with DateTimeOffset.Parse.
            new XElement("rss", new XElement("channel", new XElement("title", name),
                entries.Select(e => new XElement("item", new XElement("title", e.Title),
                    new XElement("pubDate", Day.AddDays(e.Day).ToString("R")))))).Save(path);
            // CreateFeed rejects a path that is not an absolute URI, so the path is passed as a
            // file URI.
            IFeed feed = (IFeed)folder.CreateFeed(name, new Uri(path).AbsoluteUri);
            feed.Download();
            // The entries are already held in memory, so deleting the file is harmless, but a
            // second Download of this feed would throw.
            File.Delete(path);
            return feed;
        }

        private static IFeedFolder AddFolder(IFeedFolder parent, string name)
        {
            return (IFeedFolder)parent.CreateSubfolder(name);
        }

        private Folder Bound()
        {
            Folder folder = new Folder();
            folder.myFolder = _root;
            return folder;
        }

        [Fact]
        public void SubFoldersWrapEachDirectSubfolderExpandedAndUnselected()
        {
            IFeedFolder a = AddFolder(_root, "A");
            AddFolder(_root, "B");
            AddFolder(a, "A1");
            AddFeed(a, "a", ("one", 1), ("two", 2));

            IList<Folder> tree = Bound().SubFolders;

            Assert.Equal(new[] { "A", "B" }, tree.Select(f => f.Name));
            Assert.All(tree, f => Assert.True(f.IsExpanded && !f.IsSelected));
            Assert.Equal("A1", Assert.Single(tree[0].SubFolders).Name);
            // Feed "a" has 2 entries and A1 has none, so A's total and unread count are both 2.
            Assert.Equal(2, tree[0].TotalItemsUnread);
            Assert.Equal(2, tree[0].TotalItems);
        }

        [Fact]
        public void AllFeedsTakesEveryFolderBreadthFirstWhileFeedsTakesTheFoldersOwn()
        {
            IFeedFolder a = AddFolder(_root, "A");
            IFeedFolder b = AddFolder(_root, "B");
            AddFeed(AddFolder(a, "A1"), "a1");
            AddFeed(b, "b");
            AddFeed(a, "a", ("first", 2), ("second", 1));
            AddFeed(_root, "root");
            Folder folder = Bound();

            // Feed a1 is created first, but it sits two levels down, so it comes after the feeds
            // of A and B.
            Assert.Equal(new[] { "root", "a", "b", "a1" }, folder.AllFeeds.Select(f => f.Name));
            Assert.Equal(new[] { "first", "second" }, folder.AllFeeds[1].Items.Select(i => i.Title));
            Assert.Equal("root", Assert.Single(folder.Feeds).Name);
            Assert.Equal(new[] { "root", "a", "b", "a1" }, folder.FeedsInFolder(_root).Select(f => f.Name));
        }

        [Fact]
        public void AllItemsListsNewestFirstAcrossFeedsAndSubfolders()
        {
            AddFeed(_root, "odd", ("5", 5), ("3", 3), ("1", 1));
            AddFeed(AddFolder(_root, "A"), "even", ("2", 2), ("4", 4), ("6", 6));

            // The two feeds lie in different folders and their days interleave, so this order can
            // come only from sorting by date.
            Assert.Equal(new[] { "6", "5", "4", "3", "2", "1" }, Bound().AllItems.Select(i => i.Title));
        }

        [Fact]
        public void AllItemsPutsAnEntryDatedLikeAListedOneAfterIt()
        {
            // "listed" and "same" share day 3, and "listed" belongs to the feed created first.
            AddFeed(_root, "first", ("listed", 3), ("older", 1));
            AddFeed(_root, "second", ("same", 3));

            Assert.Equal(new[] { "listed", "same", "older" }, Bound().AllItems.Select(i => i.Title));
        }

        [Fact]
        public void AllItemsTakesAtMost51EntriesFromOneFeed()
        {
            // Entry i is dated i days before Day, so entries "0" to "50" are the newest 51 of the
            // 60.
            AddFeed(_root, "long", Enumerable.Range(0, 60).Select(i => (i.ToString(), -i)).ToArray());

            Assert.Equal(Enumerable.Range(0, 51).Select(i => i.ToString()), Bound().AllItems.Select(i => i.Title));
        }

        [Fact]
        public void AllSubFoldersYieldsEveryFolderBelowBreadthFirstButNotItself()
        {
            IFeedFolder a = AddFolder(_root, "A");
            AddFolder(AddFolder(a, "A1"), "A11");
            AddFolder(_root, "B");

            // A and B lie one level down, so they come before A1 and A11. The root itself is not
            // included.
            Assert.Equal(new[] { "A", "B", "A1", "A11" }, Bound().AllSubFolders(_root).Select(f => f.Name));
        }
    }
}
