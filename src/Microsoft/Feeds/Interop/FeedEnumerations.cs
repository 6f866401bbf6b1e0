/*
 * Declares three enumerations passed to the feed COM interfaces. Type identifier attributes make
 * the runtime treat each one as the same type as any other declaration with the same scope and
 * name. Members with no explicit value are numbered from zero.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Feeds.Interop
{
    [TypeIdentifier("9cdcd9c9-bc40-41c6-89c5-230466db0bd0", "Microsoft.Feeds.Interop.FEEDS_EVENTS_SCOPE")]
    public enum FEEDS_EVENTS_SCOPE
    {
        FES_ALL,
        FES_SELF_ONLY,
        FES_SELF_AND_CHILDREN_ONLY
    }

    [TypeIdentifier("9cdcd9c9-bc40-41c6-89c5-230466db0bd0", "Microsoft.Feeds.Interop.FEEDS_EVENTS_MASK")]
    public enum FEEDS_EVENTS_MASK
    {
        FEM_FOLDEREVENTS = 0x1,
        FEM_FEEDEVENTS = 0x2
    }

    [TypeIdentifier("9cdcd9c9-bc40-41c6-89c5-230466db0bd0", "Microsoft.Feeds.Interop.FEEDS_BACKGROUNDSYNC_ACTION")]
    public enum FEEDS_BACKGROUNDSYNC_ACTION
    {
        FBSA_DISABLE,
        FBSA_ENABLE,
        FBSA_RUNNOW
    }

}
