// Stand-in for the Windows Runtime namespaces that the forms name in using directives but use
// nothing of; this machine lacks them.
namespace Windows.Storage
{
}

namespace Windows.UI.Popups
{
}

namespace Windows.UI.Xaml.Media.Imaging
{
}
