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

        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm()
        {
            if (AktualnyDruk == null) return null;

            var package = DostawcaDrukow;
            if (package == null) return null;

            return package.GetMainForm(AktualnyDruk.IdentyfikatorDruku);
        }

        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm(System.Guid formId)
        {
            var package = DostawcaDrukow;
            return package == null ? null : package.GetMainForm(formId);
        }

        public DrukProject.Entities.Package.PackageForm GetOpenedMainForm(DrukProject.Entities.Package.PackageForm packageForm)
        {
            var package = DostawcaDrukow;
            if (package == null) return null;

            return package.GetMainForm(packageForm);
        }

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

                        if (formLastWriteTime.HasValue)
                            content.Inlines.Add(new Run(String.Format(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50772), (object)formLastWriteTime)));

                        content.Inlines.Add(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(20134) + GetCurrentVersionText() + Environment.NewLine);
                        content.Inlines.Add(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(50792)));
                        content.Inlines.Add(new Run(Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51162) + Environment.NewLine));

                        var parms = new WPFMessages.Entities.MessageParameters()
                        {
                            WindowType = WPFMessages.Enums.WindowType.Information,
                            Title = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(47600),
                            MessageContent = content,
                        };

                        parms.DescriptionContent = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51462);

                        {
                            parms.NoButtonCustomText = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51548);
                            parms.CloseButtonCustomText = Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(51584);
                        }

                        parms.MinContentWidth = 640;
                        var messageWindow = new WPFMessages.Windows.MessageWindow(parms);
                        messageWindow.ShowDialog();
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
                response = WPFMessages.Enums.ResponseEnum.Cancel;
            }
            return response;
        }

        private void ViewFormInformation()
        {
            var formInformationsManager = new FormInformations.FormInformationsManager();
            var dodanieInformacji = formInformationsManager.ShowWindowWithFormInformations(DostawcaDrukow?.GetMainForm(AktualnyDruk.IdentyfikatorDruku), this);

            if (dodanieInformacji.Success == false)
                WPFMessages.Error.Show(dodanieInformacji.Message, dodanieInformacji.Details, this);
        }
    }
}
