// The assembly's hidden-string getter (an int extension); its texts are not decoded: each call gives "#" + id.
namespace EksportDrukow.Exporters
{
  internal static class ResourceStrings
  {
    internal static string GetBarCodeHeight(this int id)
    {
      return "#" + id;
    }
  }
}
