// Stand-in for the Android SDK: this file only keeps the project non-empty until its types arrive.
namespace Android
{
}
