// Stand-in for Android.OS, Android.Views and Android.Widget (Mono.Android): the types the core names.
namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Views
{
    public class View { }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View { }
}
