// MainWindow.xaml.cs imports this namespace of the window's XAML helpers; it uses none of them, so it holds no type.
namespace VelreLor.LicenseAdmin.XamlUtils
{
}
