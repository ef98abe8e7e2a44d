// Stand-in for the GifImageLib control library, which no package registry serves. The XAML
// only declares GifImage elements and calls none of their members, so a plain Image will do.
namespace GifImageLib
{
    public class GifImage : System.Windows.Controls.Image
    {
    }
}
