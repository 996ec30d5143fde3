/*
 * One untyped static value shared across the AppDomain; readers must cast it.
 */
namespace Hiwitt.Utilities {
    public static class CommonDataHost {
        public static object Data;
    }
}
