/*
 * Gives the package-forms tooltip and header texts through one static class; every getter forwards
 * to the same-named member of PackageFormsTexts_Polish, so all text shown comes from that Polish
 * set.
 */
namespace BraneTor.PackageForms.Texts {

	public static class PackageFormsTexts {
		
		/// <summary>
		/// Each getter reads its Polish value anew on every access and caches nothing here, so a
		/// change to that value shows at the next read.
		/// </summary>
		public static string ToolTip_RenameForm {
			get { return PackageFormsTexts_Polish.ToolTip_RenameForm; }
		}

		public static string ToolTip_ChangeFormOrder {
			get{ return PackageFormsTexts_Polish.ToolTip_ChangeFormOrder; }
		}

		public static string ToolTip_ShowForm {
			get { return PackageFormsTexts_Polish.ToolTip_ShowForm; }
		}

		public static string ToolTip_Attachments {
			get { return PackageFormsTexts_Polish.ToolTip_Attachments; }
		}

		public static string ToolTip_FormDoesntExist {
			get { return PackageFormsTexts_Polish.ToolTip_FormDoesntExist; }
		}

		public static string ToolTip_FormIsNoLongerAttachment {
			get { return PackageFormsTexts_Polish.ToolTip_FormIsNoLongerAttachment; }
		}

		public static string ToolTip_AttachForm {
			get { return PackageFormsTexts_Polish.ToolTip_AttachForm; }
		}

		public static string ToolTip_DetachForm {
			get { return PackageFormsTexts_Polish.ToolTip_DetachForm; }
		}

		public static string RelatedFormsHeader {
			get { return PackageFormsTexts_Polish.RelatedFormsHeader; }
		}

	}

}
