/*
 * Plain carrier of the same four string properties as Naglowek, with no behaviour.
 */
namespace PelraVia.General.Tools.FilesInformationGetter
{
    public class DeclarationParams
    {
        public string KodFormularza { get; set; }
        public string KodSystemowy { get; set; }
        public string WersjaSchemy { get; set; }
        public string WariantFormularza { get; set; }
    }
}
