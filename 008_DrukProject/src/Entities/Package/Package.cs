/*
 * Package keeps a tree of PackageForm objects together with a licence list, minimum application
 * versions, KRS and KAS file managers and KAS sending info, and it forwards change notifications
 * from all of these through its own PropertyChanged event. ToObject reads the package's
 * configuration file from an extracted package folder with XmlSerializer, sets the two paths and
 * then initialises the file managers; ToXML writes the package back through a temporary file under
 * FileLocker. Most lookups (by id, parent, main form, related forms) are built on the
 * breadth-first walk in GetPackageForms. Before a save,
 * RemoveNonExistentFilesAndFoldersRelatedWithFormsAndGetFilePaths deletes form folders and files
 * that no form references and returns their paths, and FilesToSave lists the files that must be
 * written into the package.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ClassExtensionProject;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.KasApi;
using DrukProject.ExternalAttachments.AttachmentsPacker;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.Interfejsy;
using DrukProject.Kontrolki;
using ExceptionExtensionProject;
using FileLockerProject;
using WzoryDrukowUstawienia;

namespace DrukProject.Entities.Package
{
	/// <summary>
	/// Also implements IGeneralFormsContainer explicitly, so code that only knows the interface
	/// walks the same PackageForm tree. Members marked XmlIgnore (paths, added and removed forms,
	/// autosorting) are not stored in the configuration file and must be set again after loading.
	/// </summary>
	public class Package : INotifyPropertyChanged, IMinAppVersions, IGeneralFormsContainer, IKasApiSendingInfoManager
	{
		private SendingInfo kasApiSendingInfo;
		private bool sentToEDeklaracje;
		private string declarationDocumentId;
		/// <summary>
		/// Maps each form id to its own declaration document id; when this list is empty, the
		/// single DeclarationDocumentId applies to every form.
		/// </summary>
		private List<DeclarationDocumentIdPackageFormIdPair> declarationDocumentIdPackageFormIdPairs;
		private bool wasSaved;
		private List<string> licensesList;
		private bool autosortowanieZalacznikow;
		private ObservableCollection<MinimalnaWersjaAplikacji> minimalneWersjeAplikacji;
		private ObservableCollection<PackageForm> packageForms;
		private string pathToPackageFile;
		private string pathToExtractedPackage;
		private KasFilesManager kasFilesManager;
		private KrsFilesManager krsFilesManager;

		public event NotifyCollectionChangedEventHandler PackageFormsCollectionHasChanged;

		public SendingInfo KasApiSendingInfo
		{
			get => kasApiSendingInfo;
			// Detaches the handler from the old object before replacing it, so a discarded
			// SendingInfo can no longer raise notifications on this package. The setter raises a
			// change even when the same instance is assigned again.
			set
			{
				if (kasApiSendingInfo != null)
				{
					kasApiSendingInfo.PropertyChanged -= new PropertyChangedEventHandler(Update_WhenKasApiSendingInfoChanged);
				}
				kasApiSendingInfo = value;
				RaisePropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15284));
				if (kasApiSendingInfo != null)
				{
					// The removal just before the add keeps one subscription when the same
					// instance is assigned twice, because an extra += would make each change be
					// reported twice.
					kasApiSendingInfo.PropertyChanged -= new PropertyChangedEventHandler(Update_WhenKasApiSendingInfoChanged);
					kasApiSendingInfo.PropertyChanged += new PropertyChangedEventHandler(Update_WhenKasApiSendingInfoChanged);
				}
			}
		}

		public bool SentToEDeklaracje
		{
			get => sentToEDeklaracje;
			set => sentToEDeklaracje = value;
		}

		public string DeclarationDocumentId
		{
			get => declarationDocumentId;
			set => declarationDocumentId = value;
		}

		public List<DeclarationDocumentIdPackageFormIdPair> DeclarationDocumentIdPackageFormIdPairs { get => declarationDocumentIdPackageFormIdPairs; set => declarationDocumentIdPackageFormIdPairs = value; }

		/// <summary>
		/// Forms removed from and added to the package since it was saved; the e-declarations window clears them once it
		/// has saved the package (null until something keeps them).
		/// </summary>
		[XmlIgnore]
		public List<PackageForm> RemovedForms { get; set; }
		[XmlIgnore]
		public List<PackageForm> AddedForms { get; set; }

		/// <summary>
		/// With no pairs at all, every id gets the single DeclarationDocumentId. Otherwise the
		/// first pair whose PackageFormId matches wins, and an id with no pair gets null with no
		/// fallback. For example, with pairs {F1→"D1"}, asking for F2 returns null even when
		/// DeclarationDocumentId is set.
		/// </summary>
		public string GetDeclarationDocumentId(Guid packageFormId)
		{
			if (DeclarationDocumentIdPackageFormIdPairs == null || !DeclarationDocumentIdPackageFormIdPairs.Any())
			{
				return DeclarationDocumentId;
			}
			foreach (DeclarationDocumentIdPackageFormIdPair pair in DeclarationDocumentIdPackageFormIdPairs)
			{
				if (pair.PackageFormId == packageFormId)
				{
					return pair.DeclarationDocumentId;
				}
			}
			return null;
		}

		/// <summary>
		/// A package already sent to e-Deklaracje is read-only; this flag is just
		/// SentToEDeklaracje.
		/// </summary>
		public bool IsReadOnly => SentToEDeklaracje;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises a notification only on a real change, so setting the same value twice does not
		/// mark anything dirty again.
		/// </summary>
		public bool WasSaved
		{
			get => wasSaved;
			set
			{
				if (wasSaved != value)
				{
					wasSaved = value;
					RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.WasSaved));
				}
			}
		}

		/// <summary>
		/// Unlike WasSaved, this raises a notification on every assignment, even when the same list
		/// is assigned again.
		/// </summary>
		public List<string> LicensesList
		{
			get => licensesList;
			set
			{
				licensesList = value;
				RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.LicensesList));
			}
		}

		[XmlIgnore]
		public bool AutosortowanieZalacznikow
		{
			get => autosortowanieZalacznikow;
			set
			{
				if (autosortowanieZalacznikow != value)
				{
					autosortowanieZalacznikow = value;
					RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.AutosortowanieZalacznikow));
				}
			}
		}

		/// <summary>
		/// The assigned collection must not be null, because the handler is attached to it right
		/// after the field is stored.
		/// </summary>
		public ObservableCollection<MinimalnaWersjaAplikacji> MinimalneWersjeAplikacji
		{
			get => minimalneWersjeAplikacji;
			set
			{
				minimalneWersjeAplikacji = value;
				minimalneWersjeAplikacji.CollectionChanged -= new NotifyCollectionChangedEventHandler(MinimalneWersjeAplikacji_OnCollectionChanged);
				minimalneWersjeAplikacji.CollectionChanged += new NotifyCollectionChangedEventHandler(MinimalneWersjeAplikacji_OnCollectionChanged);
			}
		}

		/// <summary>
		/// Keeps each item that joins the collection subscribed exactly once and unsubscribes items
		/// that leave it, then reports the collection as changed.
		/// </summary>
		private void MinimalneWersjeAplikacji_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (MinimalnaWersjaAplikacji item in e.NewItems)
				{
					item.PropertyChanged -= new PropertyChangedEventHandler(MinimalneWersjeAplikacji_OnPropertyChanged);
					item.PropertyChanged += new PropertyChangedEventHandler(MinimalneWersjeAplikacji_OnPropertyChanged);
				}
			}
			if (e.OldItems != null)
			{
				foreach (MinimalnaWersjaAplikacji item in e.OldItems)
				{
					item.PropertyChanged -= new PropertyChangedEventHandler(MinimalneWersjeAplikacji_OnPropertyChanged);
				}
			}
			RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.MinimalneWersjeAplikacji));
		}

		/// <summary>
		/// Raises two notifications: one for the collection, with the package as sender, and one
		/// with the item's own property name and the item as sender. Listeners must therefore check
		/// the sender before reading the property name.
		/// </summary>
		private void MinimalneWersjeAplikacji_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.MinimalneWersjeAplikacji));
			RaisePropertyChanged(sender, e.PropertyName);
		}

		/// <summary>
		/// The same subscribe and unsubscribe pattern as KasApiSendingInfo: the old collection
		/// loses the handler, and the new one gets exactly one.
		/// </summary>
		public ObservableCollection<PackageForm> PackageForms
		{
			get => packageForms;
			set
			{
				if (packageForms != null)
				{
					packageForms.CollectionChanged -= new NotifyCollectionChangedEventHandler(Package_OnCollectionChanged);
				}
				packageForms = value;
				RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.PackageForms));
				if (packageForms != null)
				{
					packageForms.CollectionChanged -= new NotifyCollectionChangedEventHandler(Package_OnCollectionChanged);
					packageForms.CollectionChanged += new NotifyCollectionChangedEventHandler(Package_OnCollectionChanged);
				}
			}
		}

		/// <summary>
		/// For each added form, subscribes to its property changes and to its own
		/// PackageFormsCollectionHasChanged event. A change deep in a nested form therefore bubbles
		/// up level by level to this package's event. Removed forms are unsubscribed.
		/// </summary>
		private void Package_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (PackageForm packageForm in e.NewItems)
				{
					packageForm.PropertyChanged -= new PropertyChangedEventHandler(Package_OnPropertyChanged);
					packageForm.PropertyChanged += new PropertyChangedEventHandler(Package_OnPropertyChanged);
					packageForm.PackageFormsCollectionHasChanged -= new NotifyCollectionChangedEventHandler(OnPackageFormsCollectionHasChanged);
					packageForm.PackageFormsCollectionHasChanged += new NotifyCollectionChangedEventHandler(OnPackageFormsCollectionHasChanged);
				}
			}
			if (e.OldItems != null)
			{
				foreach (PackageForm packageForm in e.OldItems)
				{
					packageForm.PropertyChanged -= new PropertyChangedEventHandler(Package_OnPropertyChanged);
					packageForm.PackageFormsCollectionHasChanged -= new NotifyCollectionChangedEventHandler(OnPackageFormsCollectionHasChanged);
				}
			}
			RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.PackageForms));
			OnPackageFormsCollectionHasChanged(sender, e);
		}

		/// <summary>
		/// Copies the delegate to a local so that a handler removed at the same moment cannot leave
		/// a null delegate between the check and the call.
		/// </summary>
		private void OnPackageFormsCollectionHasChanged(object source, NotifyCollectionChangedEventArgs e)
		{
			NotifyCollectionChangedEventHandler handler = PackageFormsCollectionHasChanged;
			if (handler != null)
			{
				handler(source, e);
			}
		}

		/// <summary>
		/// Passes the original sender on, so subscribers can see which form changed.
		/// </summary>
		private void Package_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(sender, e.PropertyName);
		}

		[XmlIgnore]
		public string PathToPackageFile
		{
			get => pathToPackageFile;
			set
			{
				// string.Compare treats two nulls as equal, so assigning null to a null path
				// raises nothing. Comparison is case-sensitive, so a path that differs only in
				// letter case still counts as a change.
				if (string.Compare(pathToPackageFile, value) != 0)
				{
					pathToPackageFile = value;
					RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.PathToPackageFile));
				}
			}
		}

		[XmlIgnore]
		public string PathToExtractedPackage
		{
			get => pathToExtractedPackage;
			set
			{
				if (string.Compare(pathToExtractedPackage, value) != 0)
				{
					pathToExtractedPackage = value;
					RaisePropertyChanged(this, MembersOf<Package>.GetName(x => x.PathToExtractedPackage));
				}
			}
		}

		/// <summary>
		/// Same detach, raise and reattach sequence as KasApiSendingInfo.
		/// </summary>
		public KasFilesManager KasFilesManager
		{
			get => kasFilesManager;
			set
			{
				if (kasFilesManager != null)
				{
					kasFilesManager.PropertyChanged -= new PropertyChangedEventHandler(KasFilesManager_OnPropertyChanged);
				}
				kasFilesManager = value;
				RaisePropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15322));
				if (kasFilesManager != null)
				{
					kasFilesManager.PropertyChanged -= new PropertyChangedEventHandler(KasFilesManager_OnPropertyChanged);
					kasFilesManager.PropertyChanged += new PropertyChangedEventHandler(KasFilesManager_OnPropertyChanged);
				}
			}
		}

		public KrsFilesManager KrsFilesManager
		{
			get => krsFilesManager;
			set
			{
				if (krsFilesManager != null)
				{
					krsFilesManager.PropertyChanged -= new PropertyChangedEventHandler(KrsFilesManager_OnPropertyChanged);
				}
				krsFilesManager = value;
				RaisePropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15356));
				if (krsFilesManager != null)
				{
					krsFilesManager.PropertyChanged -= new PropertyChangedEventHandler(KrsFilesManager_OnPropertyChanged);
					krsFilesManager.PropertyChanged += new PropertyChangedEventHandler(KrsFilesManager_OnPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Each collection and manager is assigned through its setter, so the change handlers are
		/// attached from the start. A new package has empty lists instead of nulls.
		/// </summary>
		public Package()
		{
			LicensesList = new List<string>();
			PackageForms = new ObservableCollection<PackageForm>();
			MinimalneWersjeAplikacji = new ObservableCollection<MinimalnaWersjaAplikacji>();
			KrsFilesManager = new KrsFilesManager();
			KasFilesManager = new KasFilesManager();
			DeclarationDocumentIdPackageFormIdPairs = new List<DeclarationDocumentIdPackageFormIdPair>();
		}

		/// <summary>
		/// Starts from the file name of PathToPackageFile without its extension; a null path yields
		/// an empty builder. When asked, appends the current local day, month, year, hour, minute
		/// and second through a format string fetched by the helper call.
		/// </summary>
		public string SuggestedSaveName(bool dateNeedToBeAddedToFileName)
		{
			StringBuilder sb = new StringBuilder(Path.GetFileNameWithoutExtension(PathToPackageFile));
			if (dateNeedToBeAddedToFileName)
			{
				DateTime now = DateTime.Now;
				sb.Append(string.Format(vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15390), now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second));
			}
			return sb.ToString();
		}

		public IEnumerable<RelatedForm> GetRelatedForms()
		{
			// Flattens the RelatedForms of every form in the tree, in GetPackageForms order.
			return GetPackageForms().SelectMany((PackageForm packageForm) => packageForm.RelatedForms, (PackageForm _, RelatedForm relatedForm) => relatedForm);
		}

		public IEnumerable<RelatedForm> GetRelatedForms(int serverFormId, int serverFormVersionId)
		{
			return GetRelatedForms().Where((RelatedForm x) => x.IdDrukSerwis == serverFormId && x.IdWersjaSerwis == serverFormVersionId);
		}

		/// <summary>
		/// A lazy breadth-first walk done separately for each top-level form: the queue is emptied
		/// before the next one starts. Null entries are skipped. For top-level A with children B
		/// and C, where B has child D, it yields A, B, C, D. Each enumeration walks the tree again,
		/// so the collections must not change while it runs.
		/// </summary>
		public IEnumerable<PackageForm> GetPackageForms()
		{
			Queue<PackageForm> queue = new Queue<PackageForm>();
			foreach (PackageForm mainForm in PackageForms)
			{
				queue.Enqueue(mainForm);
				while (queue.Any())
				{
					PackageForm packageForm = queue.Dequeue();
					if (packageForm != null)
					{
						foreach (PackageForm subForm in packageForm.PackageForms)
						{
							queue.Enqueue(subForm);
						}
						yield return packageForm;
					}
				}
			}
		}

		/// <summary>
		/// Returns the direct children of the form with the given id, or null (not an empty list)
		/// when no form has that id.
		/// </summary>
		public IEnumerable<IGeneralFormsContainerElement> GetPackageChildren(Guid id)
		{
			ObservableCollection<PackageForm> result = null;
			IEnumerable<PackageForm> forms = GetPackageForms();
			if (forms != null && forms.Any())
			{
				var form = forms.FirstOrDefault(x => x.Id == id);
				if (form != null)
				{
					result = form.PackageForms;
				}
			}
			return result;
		}

		/// <summary>
		/// The same as GetPackageForms, but each form's whole subtree is queued at once in
		/// depth-first order by AddPackageFormsFromLevel. For the A, B, C, D tree above, A's step
		/// queues B, D, C; when B comes up, D is already queued and is skipped, so the result is A,
		/// B, D, C.
		/// </summary>
		public IEnumerable<PackageForm> GetPackageFormsSorted()
		{
			Queue<PackageForm> queue = new Queue<PackageForm>();
			foreach (PackageForm mainForm in PackageForms)
			{
				queue.Enqueue(mainForm);
				while (queue.Any())
				{
					PackageForm packageForm = queue.Dequeue();
					if (packageForm != null)
					{
						AddPackageFormsFromLevel(queue, packageForm);
						yield return packageForm;
					}
				}
			}
		}

		/// <summary>
		/// Queues every descendant in pre-order. The Contains check stops a form that was already
		/// queued from an ancestor's pass from being queued twice. Contains scans the whole queue,
		/// so the cost grows with the square of the tree size.
		/// </summary>
		private void AddPackageFormsFromLevel(Queue<PackageForm> queue, PackageForm packageForm)
		{
			foreach (PackageForm packageForm2 in packageForm.PackageForms)
			{
				if (!queue.Contains(packageForm2))
				{
					queue.Enqueue(packageForm2);
					if (packageForm2.PackageForms != null && packageForm2.PackageForms.Any())
					{
						AddPackageFormsFromLevel(queue, packageForm2);
					}
				}
			}
		}

		public PackageForm GetPackageForm(Guid id)
		{
			// The first form in breadth-first order whose Id matches, or null.
			return GetPackageForms().FirstOrDefault((PackageForm x) => x.Id == id);
		}

		/// <summary>
		/// Top-level forms have no parent. Otherwise does a breadth-first search that starts with
		/// all top-level forms queued together and checks each child's Id before queuing it,
		/// returning the form that holds the match. It returns null when the id is not found
		/// anywhere.
		/// </summary>
		public PackageForm GetParentForm(PackageForm packageForm)
		{
			if (IsMainForm(packageForm))
			{
				return null;
			}
			Queue<PackageForm> queue = new Queue<PackageForm>();
			if (PackageForms == null || !PackageForms.Any())
			{
				return null;
			}
			foreach (PackageForm mainForm in PackageForms)
			{
				queue.Enqueue(mainForm);
			}
			while (queue.Any())
			{
				PackageForm current = queue.Dequeue();
				if (current.PackageForms != null && current.PackageForms.Any())
				{
					foreach (PackageForm subForm in current.PackageForms)
					{
						if (subForm.Id == packageForm.Id)
						{
							return current;
						}
						queue.Enqueue(subForm);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Only a PackageForm can have a parent here; any other element gets null.
		/// </summary>
		IGeneralFormsContainerElement IGeneralFormsContainer.GetParentForm(IGeneralFormsContainerElement form)
		{
			if (form is PackageForm packageForm)
			{
				return GetParentForm(packageForm);
			}
			return null;
		}

		public PackageForm GetFirstMainForm()
		{
			if (PackageForms != null && PackageForms.Any())
			{
				return PackageForms.FirstOrDefault();
			}
			return null;
		}

		/// <summary>
		/// Returns a form only when the package has exactly one top-level form. With zero forms, or
		/// with two or more, it returns null; use GetFirstMainForm when there may be several.
		/// </summary>
		public PackageForm GetMainForm()
		{
			if (PackageForms != null && PackageForms.Any() && PackageForms.Count == 1)
			{
				return PackageForms.FirstOrDefault();
			}
			return null;
		}

		public PackageForm GetMainForm(PackageForm packageForm)
		{
			return GetMainForm(packageForm.Id);
		}

		/// <summary>
		/// Finds the form, then climbs one parent at a time by calling itself recursively until it
		/// reaches a form with no parent, which is the top-level form. Each level walks the tree
		/// again: a form three levels deep costs three parent searches. An unknown id gives null.
		/// </summary>
		public PackageForm GetMainForm(Guid packageFormId)
		{
			IEnumerable<PackageForm> packageForms = GetPackageForms();
			if (packageForms == null || !packageForms.Any())
			{
				return null;
			}
			PackageForm packageForm = packageForms.FirstOrDefault((PackageForm x) => x.Id == packageFormId);
			if (packageForm == null)
			{
				return null;
			}
			PackageForm parent = GetParentForm(packageForm);
			if (parent == null)
			{
				return packageForm;
			}
			return GetMainForm(parent.Id);
		}

		/// <summary>
		/// Compares by Id against the top-level forms only, so a nested form with the same object
		/// identity is not treated as a main form.
		/// </summary>
		public bool IsMainForm(PackageForm packageForm)
		{
			foreach (PackageForm mainForm in PackageForms)
			{
				if (mainForm.Id == packageForm.Id)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The sender passed in may be a child object rather than this package, so handlers receive
		/// whichever object the change came from.
		/// </summary>
		private void RaisePropertyChanged(object sender, string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(sender, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Gets the destination's stream from FileLocker and serialises into a temporary file. It
		/// then releases the lock on the destination, overwrites it with the temporary file and
		/// locks it again for reading. Any exception, including a failed unlock, becomes a Status
		/// with Success false, the message and error details instead of being thrown. The temporary
		/// file is deleted in every case, and a failed delete is ignored.
		/// </summary>
		public StatusOperacji.Status ToXML(string destinationPath)
		{
			StatusOperacji.Status status = new StatusOperacji.Status(true);
			string tempPath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString() + vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(1038));
			FileStream fileStream = FileLocker.Instancja.GetFileStream(destinationPath);
			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.NewLineHandling = NewLineHandling.Replace;
				settings.Encoding = Encoding.UTF8;
				using (StreamWriter streamWriter = new StreamWriter(tempPath))
				{
					using (XmlWriter writer = XmlWriter.Create(streamWriter, settings))
					{
						new XmlSerializer(typeof(Package)).Serialize(writer, this);
						if (!FileLocker.Instancja.UnlockFileStream(fileStream))
						{
							// Stops before File.Copy, so the destination is left untouched when
							// its lock cannot be released.
							throw new ArgumentException(vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(1050) + destinationPath);
						}
						File.Copy(tempPath, destinationPath, true);
						FileLocker.Instancja.LockFileStream(destinationPath, FileMode.Open, FileAccess.Read);
					}
				}
				return status;
			}
			catch (Exception exception)
			{
				status.Success = false;
				status.Message = exception.Message;
				status.Details = ExceptionExtension.ErrorInfo(exception);
				return status;
			}
			finally
			{
				try
				{
					File.Delete(tempPath);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reuses the stream FileLocker already holds for the configuration file, or opens it
		/// read-only with shared reading, then locks it. The content is copied into memory and
		/// deserialised from that copy. With XmlResolver set to null, external references in the
		/// XML are not resolved. A failed copy leaves the result null.
		/// </summary>
		public static Package ToObject(string pathToPackageFile, string pathToExtractedPackage)
		{
			Package package = null;
			string path = Path.Combine(pathToExtractedPackage, Ustawienia.PackageConfigFile);
			FileStream fileStream = FileLocker.Instancja.GetFileStream(path);
			if (fileStream == null)
			{
				fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			FileLocker.Instancja.LockFileStream(fileStream);
			using (MemoryStream memoryStream = new MemoryStream())
			{
				if (FileLocker.Instancja.CopyStream(fileStream, memoryStream).Success)
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(Package));
					XmlTextReader reader = new XmlTextReader(memoryStream)
					{
						WhitespaceHandling = WhitespaceHandling.All,
						XmlResolver = null
					};
					using (reader)
					{
						package = (Package)xmlSerializer.Deserialize(reader);
					}
				}
			}
			if (package == null)
			{
				// The paths are XmlIgnore, so they have to be set here after deserialising. The
				// managers are initialised only after that, against the extracted folder.
				return null;
			}
			package.PathToExtractedPackage = pathToExtractedPackage;
			package.PathToPackageFile = pathToPackageFile;
			if (package.KrsFilesManager != null)
			{
				package.KrsFilesManager.Init(pathToExtractedPackage);
			}
			if (package.KasFilesManager != null)
			{
				package.KasFilesManager.Init(pathToExtractedPackage);
			}
			return package;
		}

		public string GetPathToExtractedFormFolder(Guid packageFormId)
		{
			return GetPathToExtractedFormFolder(GetPackageForm(packageFormId));
		}

		/// <summary>
		/// Builds the extracted package folder, then the forms subdirectory, then the form's own
		/// subdirectory. It returns an empty string for a null form or a form with no subdirectory.
		/// </summary>
		public string GetPathToExtractedFormFolder(PackageForm packageForm)
		{
			if (packageForm != null && !string.IsNullOrEmpty(packageForm.SubdirectoryWithFiles))
			{
				return Path.Combine(Path.Combine(PathToExtractedPackage, Ustawienia.PackageFormsSubdirectory), packageForm.SubdirectoryWithFiles);
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the paths of files that no longer belong in the package and deletes them from
		/// the extracted folder. It removes form subfolders that no form names, then removes
		/// unreferenced files inside each named form's folders, then adds the KRS and KAS managers'
		/// removal lists. If no form has a subdirectory, no folder is deleted at all.
		/// </summary>
		public List<string> RemoveNonExistentFilesAndFoldersRelatedWithFormsAndGetFilePaths()
		{
			List<string> list = new List<string>();
			string text = Path.Combine(PathToExtractedPackage, Ustawienia.PackageFormsSubdirectory);
			if (Directory.Exists(text))
			{
				string[] directories = Directory.GetDirectories(text);
				if (directories != null && directories.Any())
				{
					List<PackageForm> list2 = GetPackageForms().Where((PackageForm x) => !string.IsNullOrWhiteSpace(x.SubdirectoryWithFiles)).ToList();
					if (list2 != null && list2.Any())
					{
						// Names are trimmed before comparing, so a stored " F1 " still matches the
						// folder F1. The comparison is case-sensitive.
						IEnumerable<string> enumerable = list2.Select((PackageForm x) => x.SubdirectoryWithFiles.Trim());
						foreach (string text2 in directories)
						{
							// TrimEnd removes a trailing separator so that GetFileName returns the
							// folder's own name instead of an empty string.
							if (!enumerable.Contains(Path.GetFileName(text2.TrimEnd(Path.DirectorySeparatorChar))))
							{
								// The file list is taken before the delete, because the files
								// cannot be listed afterwards. Any failure skips the folder
								// silently, so its files are not reported.
								try
								{
									List<string> list3 = Nordazo.FileSystemTools.FileSystemTool.GetAllFiles(text2).ToList();
									FileLocker.Instancja.UnlockLockedFiles(text2);
									Directory.Delete(text2, recursive: true);
									list.AddRange(list3);
								}
								catch
								{
								}
							}
						}
						foreach (PackageForm item in list2)
						{
							// These two calls are outside the try, so an error while deleting a
							// file here leaves this method with an exception.
							RemoveNotUsedAdditionalInformationFiles(list, item);
							RemoveNotUsedExternalAttachmentsFiles(list, item);
						}
					}
				}
			}
			IEnumerable<string> filesToRemoveFromPackage = KrsFilesManager?.GetFilesToRemoveFromPackage(PathToPackageFile, pathToExtractedPackage);
			if (filesToRemoveFromPackage != null)
			{
				list.AddRange(filesToRemoveFromPackage);
			}
			IEnumerable<string> filesToRemoveFromPackage2 = KasFilesManager?.GetFilesToRemoveFromPackage(PathToPackageFile, pathToExtractedPackage);
			if (filesToRemoveFromPackage2 != null)
			{
				list.AddRange(filesToRemoveFromPackage2);
			}
			return list;
		}

		/// <summary>
		/// Deletes each file in the form's external attachments folder unless some entry's
		/// generated path matches its full path, compared without regard to case. When the form has
		/// no attachment information or no files, every file in the folder is deleted. The
		/// FileLocker lock is released first so the delete can proceed, and each deleted path is
		/// recorded.
		/// </summary>
		private void RemoveNotUsedExternalAttachmentsFiles(List<string> listOfFilePaths, PackageForm packageForm)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(ExternalAttachmentsEntry.GetPathToTheFilesFolder(GetPathToExtractedFormFolder(packageForm)));
			if (!directoryInfo.Exists)
			{
				return;
			}
			IEnumerable<string> enumerable = Nordazo.FileSystemTools.FileSystemTool.GetAllFiles(directoryInfo.FullName);
			if (enumerable == null || !enumerable.Any())
			{
				return;
			}
			foreach (string item in enumerable)
			{
				FileInfo fileInfo = new FileInfo(item);
				if (packageForm.ExternalAttachmentsInformation == null || !packageForm.ExternalAttachmentsInformation.HasFiles() || !packageForm.ExternalAttachmentsInformation.Entries.Any(x => x.File != null && string.Compare(x.File.GeneratePathToTheFile(ExternalAttachmentsEntry.GetPathToTheFilesFolder(GetPathToExtractedFormFolder(packageForm))), fileInfo.FullName, true) == 0))
				{
					FileLocker.Instancja.UnlockFileStream(fileInfo.FullName);
					fileInfo.Delete();
					listOfFilePaths.Add(fileInfo.FullName);
				}
			}
		}

		/// <summary>
		/// Does the same as RemoveNotUsedExternalAttachmentsFiles, but for the financial statement
		/// additional information folder and its entries.
		/// </summary>
		private void RemoveNotUsedAdditionalInformationFiles(List<string> listOfFilePaths, PackageForm packageForm)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(AdditionalInformationEntry.GetPathToTheFilesFolder(GetPathToExtractedFormFolder(packageForm)));
			if (directoryInfo.Exists)
			{
				IEnumerable<string> enumerable = Nordazo.FileSystemTools.FileSystemTool.GetAllFiles(directoryInfo.FullName);
				if (enumerable != null && enumerable.Any())
				{
					foreach (string item in enumerable)
					{
						FileInfo fileInfo = new FileInfo(item);
						if (packageForm.FinancialStatementAdditionalInformation == null || !packageForm.FinancialStatementAdditionalInformation.HasFiles() || !packageForm.FinancialStatementAdditionalInformation.Entries.Any(x => x.File != null && string.Compare(x.File.GeneratePathToTheFile(AdditionalInformationEntry.GetPathToTheFilesFolder(GetPathToExtractedFormFolder(packageForm))), fileInfo.FullName, true) == 0))
						{
							FileLocker.Instancja.UnlockFileStream(fileInfo.FullName);
							fileInfo.Delete();
							listOfFilePaths.Add(fileInfo.FullName);
						}
					}
				}
			}
		}

		/// <summary>
		/// The package configuration file always comes first. A form is included only if it was
		/// modified, is marked to pack all its files, or has additional information or attachment
		/// files to save. The KRS and KAS managers' lists are appended at the end.
		/// </summary>
		public List<string> FilesToSave()
		{
			List<string> list = new List<string>();
			list.Add(Path.Combine(pathToExtractedPackage, Ustawienia.PackageConfigFile));
			List<string> list2 = list;
			IEnumerable<PackageForm> enumerable = GetPackageForms().Where(x => x.DrukBylModyfikowany || x.PackAllFiles || (x.FinancialStatementAdditionalInformation != null && x.FinancialStatementAdditionalInformation.HasFilesToSave()) || (x.ExternalAttachmentsInformation != null && x.ExternalAttachmentsInformation.HasFilesToSave()));
			if (enumerable != null && enumerable.Any())
			{
				foreach (PackageForm item in enumerable)
				{
					// PackAllFiles takes the form's configuration file plus every file in its
					// folder except the one named Ustawienia.AssemblyObliczenia (matched without
					// regard to case). The continue skips the narrower cases below.
					if (item.PackAllFiles)
					{
						list2.Add(Path.Combine(GetPathToExtractedFormFolder(item), Ustawienia.PlikKonfiguracyjny));
						IEnumerable<string> allFiles = Nordazo.FileSystemTools.FileSystemTool.GetAllFiles(GetPathToExtractedFormFolder(item));
						foreach (string item2 in allFiles)
						{
							// The Contains check keeps the configuration file, already added
							// above, from being listed a second time. It is a case-sensitive
							// string match.
							if (string.Compare(Path.GetFileName(item2), Ustawienia.AssemblyObliczenia, ignoreCase: true) != 0 && !list2.Contains(item2))
							{
								list2.Add(item2);
							}
						}
						continue;
					}
					if (item.DrukBylModyfikowany)
					{
						list2.Add(Path.Combine(GetPathToExtractedFormFolder(item), Ustawienia.PlikKonfiguracyjny));
					}
					// Only files that exist on disk are listed, so an entry whose file is missing
					// does not make the save fail.
					if (item.FinancialStatementAdditionalInformation != null && item.FinancialStatementAdditionalInformation.HasFilesToSave())
					{
						IEnumerable<PackageFile> filesToSave = item.FinancialStatementAdditionalInformation.GetFilesToSave();
						if (filesToSave != null && filesToSave.Any())
						{
							foreach (PackageFile item3 in filesToSave)
							{
								string path = item3.GeneratePathToTheFile(AdditionalInformationEntry.GetPathToTheFilesFolder(GetPathToExtractedFormFolder(item)));
								if (File.Exists(path))
								{
									list2.Add(path);
								}
							}
						}
					}
					if (item.ExternalAttachmentsInformation != null && item.ExternalAttachmentsInformation.HasFilesToSave())
					{
						IEnumerable<string> filesToSave2 = item.ExternalAttachmentsInformation.GetFilesToSave(this, item);
						if (filesToSave2 != null && filesToSave2.Any())
						{
							foreach (string item4 in filesToSave2)
							{
								if (File.Exists(item4))
								{
									list2.Add(item4);
								}
							}
						}
					}
				}
			}
			IEnumerable<string> filesToSaveInPackage = KrsFilesManager?.GetFilesToSaveInPackage();
			if (filesToSaveInPackage != null)
			{
				list2.AddRange(filesToSaveInPackage);
			}
			IEnumerable<string> filesToSaveInPackage2 = KasFilesManager?.GetFilesToSaveInPackage();
			if (filesToSaveInPackage2 != null)
			{
				list2.AddRange(filesToSaveInPackage2);
			}
			return list2;
		}

		/// <summary>
		/// These explicit interface members forward to the public methods of the same name, so
		/// interface callers get the same traversal order and null results.
		/// </summary>
		IEnumerable<IGeneralFormsContainerElement> IGeneralFormsContainer.GetPackageForms()
		{
			return GetPackageForms();
		}

		IGeneralFormsContainerElement IGeneralFormsContainer.GetMainForm()
		{
			return GetMainForm();
		}

		IGeneralFormsContainerElement IGeneralFormsContainer.GetMainForm(PackageForm packageForm)
		{
			return GetMainForm(packageForm);
		}

		IGeneralFormsContainerElement IGeneralFormsContainer.GetMainForm(Guid packageFormId)
		{
			return GetMainForm(packageFormId);
		}

		bool IGeneralFormsContainer.IsMainForm(IGeneralFormsContainerElement element)
		{
			if (element is PackageForm packageForm)
			{
				return IsMainForm(packageForm);
			}
			return false;
		}

		IGeneralFormsContainerElement IGeneralFormsContainer.GetPackageForm(Guid id)
		{
			return GetPackageForm(id);
		}

		IEnumerable<IGeneralFormsContainerElement> IGeneralFormsContainer.GetPackageFormsSorted()
		{
			return GetPackageFormsSorted();
		}

		/// <summary>
		/// Reports both that the manager property changed on the package and the manager's own
		/// property change, with the manager as sender.
		/// </summary>
		private void KrsFilesManager_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15356));
			RaisePropertyChanged(sender, e.PropertyName);
		}

		private void KasFilesManager_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15322));
			RaisePropertyChanged(sender, e.PropertyName);
		}

		private void Update_WhenKasApiSendingInfoChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(15284));
			RaisePropertyChanged(sender, e.PropertyName);
		}

		/// <summary>
		/// Always returns true. The new info goes through the property setter, so the change
		/// handler moves from the old object to the new one.
		/// </summary>
		public bool SetSendingInfo(string referenceNumber, string fileId, long timestamp)
		{
			SendingInfo sendingInfo = new SendingInfo();
			sendingInfo.ReferenceNumber = referenceNumber;
			sendingInfo.FileId = fileId;
			sendingInfo.Timestamp = timestamp;
			KasApiSendingInfo = sendingInfo;
			return true;
		}

		public SendingInfo GetSendingInfo()
		{
			return KasApiSendingInfo;
		}

		public List<FileToPack> GetExternalAttachmentsToPack()
		{
			// Collects each form's files to pack in breadth-first form order; forms that return
			// null or nothing add nothing.
			List<FileToPack> list = new List<FileToPack>();
			foreach (PackageForm packageForm in GetPackageForms())
			{
				List<FileToPack> externalAttachmentsToPack = packageForm.GetExternalAttachmentsToPack(this);
				if (externalAttachmentsToPack != null && externalAttachmentsToPack.Any())
				{
					list.AddRange(externalAttachmentsToPack);
				}
			}
			return list;
		}

		/// <summary>
		/// Lists the SourceFileName of every attachment entry that has a file, across all forms.
		/// Duplicates are kept.
		/// </summary>
		public List<string> GetAllExternalAttachmentsFileNames()
		{
			List<string> list = new List<string>();
			foreach (PackageForm packageForm in GetPackageForms())
			{
				ExternalAttachmentsInformation externalAttachmentsInformation = packageForm.ExternalAttachmentsInformation;
				if (externalAttachmentsInformation != null && externalAttachmentsInformation.HasFiles())
				{
					foreach (ExternalAttachmentsEntry item in externalAttachmentsInformation?.GetExternalAttachmentsEntries(packageForm))
					{
						if (item.File != null)
						{
							list.Add(item.File.SourceFileName);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// A key is appended only when it is not blank and differs from the last recorded key.
		/// Opening with A, A, B, A records A, B, A.
		/// </summary>
		public void AddInformationAboutOpeningLicence(string licenceKey)
		{
			if (!string.IsNullOrWhiteSpace(licenceKey) && LicensesList != null && LicensesList.LastOrDefault() != licenceKey)
			{
				LicensesList.Add(licenceKey);
			}
		}

		/// <summary>
		/// True when at least one form anywhere in the tree has both server ids above zero; a
		/// package with no forms gives false. Each Any call walks the tree again.
		/// </summary>
		public bool CanCheckPackageFormsUpdate()
		{
			if (!GetPackageForms().Any())
			{
				return false;
			}
			return GetPackageForms().Any((PackageForm x) => x.IdDrukSerwis > 0 && x.IdWersjaSerwis > 0);
		}
	}
}
