namespace BraneTor.Okna
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    public partial class OknoGlowneAplikacja : Window, INotifyPropertyChanged
    {
        private void FormIsNotUpToDateMessageView_ViewMessageDetailsButtonClick(object sender, EventArgs e)
        {
            ViewFormInformation();
        }

        /// <summary>
        /// Returns null when no form is open or no package is loaded.
        /// </summary>
        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm()
        {
            if (AktualnyDruk == null) return null;

            var package = AktualnyPakiet;
            if (package == null) return null;

            return package.GetMainForm(AktualnyDruk.IdentyfikatorDruku);
        }

        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm(System.Guid formId)
        {
            var package = AktualnyPakiet;
            return package == null ? null : package.GetMainForm(formId);
        }

        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm(DrukProject.Entities.Package.PackageForm packageForm)
        {
            var package = AktualnyPakiet;
            if (package == null) return null;

            return package.GetMainForm(packageForm);
        }

        /// <summary>
        /// Returns the user's answer from the dialog. It returns Cancel when no package file is
        /// open, or when building or showing the dialog throws.
        /// </summary>
        private WPFMessages.Enums.ResponseEnum ShowFormNotRelevantMessage()
        {
            var response = WPFMessages.Enums.ResponseEnum.Cancel;

            try
            {
                if (GetNaszLastSaveTime(out System.DateTime? formLastWriteTime) == true)
                {
                    {
                        var content = new TextBlock()
                        {
                            TextWrapping = TextWrapping.Wrap,
                            Margin = new Thickness(5),
                        };

                        content.Inlines.Add(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50616)) { FontWeight = FontWeights.Bold });
                        content.Inlines.Add(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50632)));

                        // The save-time line is added only when the write time is known.
                        if (formLastWriteTime.HasValue)
                            content.Inlines.Add(new Run(String.Format(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50772), (object)formLastWriteTime)));

                        // Inlines.Add with a string adds it as a plain run, so this line is not
                        // bold.
                        content.Inlines.Add(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20134) + GetCurrentVersionText() + Environment.NewLine);
                        content.Inlines.Add(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50792)));
                        content.Inlines.Add(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51162) + Environment.NewLine));

                        var parms = new WPFMessages.Entities.MessageParameters()
                        {
                            WindowType = WPFMessages.Enums.WindowType.Information,
                            Title = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(47600),
                            MessageContent = content,
                        };

                        parms.AdditionalMessage = new TextBlock(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51462))) { TextWrapping = TextWrapping.Wrap };

                        {
                            parms.NoButtonCustomText = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51548);
                            parms.CloseButtonCustomText = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51584);
                        }

                        // Fixed width. The content wraps within it instead of widening the window.
                        parms.WindowWidth = 640;
                        var messageWindow = new WPFMessages.Windows.MessageWindow(parms);
                        messageWindow.ShowDialog();
                        // Read only after ShowDialog returns, when the user has closed the window.
                        response = messageWindow.Response.ResponseEnum;
                    }
                }
                else
                {
                    response = WPFMessages.Enums.ResponseEnum.Cancel;
                }
            }
            catch
            {
                // Any failure counts as Cancel, so the caller never sees an exception from here.
                response = WPFMessages.Enums.ResponseEnum.Cancel;
            }
            return response;
        }

        /// <summary>
        /// The last write time of the open package's file; false when no package file is open.
        /// </summary>
        private bool GetNaszLastSaveTime(out DateTime? lastWriteTime)
        {
            // Assigned before any return, because an out parameter must be set on every path.
            lastWriteTime = null;
            string sciezka = AktualnyPakiet?.PathToPackageFile;
            // Returns false when there is no package, the path is null or empty, or the file is
            // gone.
            if (string.IsNullOrEmpty(sciezka) || !System.IO.File.Exists(sciezka))
                return false;
            // Local time, as System.IO.File.GetLastWriteTime returns it.
            lastWriteTime = System.IO.File.GetLastWriteTime(sciezka);
            return true;
        }

        private string GetCurrentVersionText()
        {
            // The version of the assembly that contains this code, in four-part form.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void ViewFormInformation()
        {
            var formInformationsManager = new FormInformations.FormInformationsManager();
            // The ?. gives a null form when no package is loaded. The manager is still called with
            // it.
            var dodanieInformacji = formInformationsManager.ShowWindowWithFormInformations(AktualnyPakiet?.GetMainForm(AktualnyDruk.IdentyfikatorDruku), this);

            // A failure is reported to the user with its details, with this window as owner.
            if (dodanieInformacji.Success == false)
                WPFMessages.Error.Show(dodanieInformacji.Message, dodanieInformacji.Details, this);
        }
    }
}
