// Stand-in for Android.Resource: the device's own resource ids that the app names.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
            public const int Text1 = 0x01020014;
        }

        public sealed class Attribute
        {
            public const int ActionBarSize = 0x010102eb;
            public const int ColorForeground = 0x01010030;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
            public const int SimpleDropDownItem1Line = 0x0109000a;
            public const int SimpleSpinnerItem = 0x01090008;
        }

        public sealed class String
        {
            public const int Ok = 0x0104000a;
            public const int Cancel = 0x01040000;
        }

        public sealed class Style
        {
            public const int ThemeNoTitleBarFullscreen = 0x01030007;
            public const int ThemeBlackNoTitleBarFullscreen = 0x01030009;
        }
    }
}
