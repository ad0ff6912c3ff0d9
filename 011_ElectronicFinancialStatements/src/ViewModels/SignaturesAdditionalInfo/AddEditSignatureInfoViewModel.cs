/*
 * Runs the dialog for editing one SigningPerson. The constructor subscribes to the person's
 * PropertyChanged, and each change is re-raised on this view model and marks the edits as unsaved.
 * Accepting validates the name and the two nullable flags. On failure it shows an error; on
 * success it clears the unsaved flag, sets ChangesHasBeenAccepted and closes OwnerWindow. Closing
 * prompts about unsaved edits, and the closed command detaches the handler. OwnerWindow must be
 * assigned by the caller, or messages have no owner and the close commands do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.ComponentModel;
using Nordazo.WpfCommandsApi;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;

namespace ElectronicFinancialStatements.ViewModels.SignaturesAdditionalInfo
{
    public class AddEditSignatureInfoViewModel : INotifyPropertyChanged
    {
        #region FIELDS

        private SigningPerson signingPerson;
        private bool thereAreChangesToSave;
        private bool changesHasBeenAccepted;
        private Window ownerWindow;

        #endregion //FIELDS

        #region CONSTRUCTORS

        public AddEditSignatureInfoViewModel(SigningPerson signingPerson)
        {
            // Removing the handler before adding it keeps exactly one subscription. A null person
            // gets none, and later validation reports only the empty-name error.
            this.SigningPerson = signingPerson; if (this.SigningPerson != null)
            {
                this.SigningPerson.PropertyChanged -= this.SigningPersonPropertyChanged;
                this.SigningPerson.PropertyChanged += this.SigningPersonPropertyChanged;
            }
        }

        #endregion // CONSTRUCTORS

        #region ENCAPSULATION

        //
        // INotifyPropertyChanged
        //
        public event PropertyChangedEventHandler PropertyChanged;

        //
        // Commands
        //
        public ICommand AcceptChangesCommand
        {
            // Each read builds a new command. It is enabled only while ThereAreChangesToSave is
            // true, and executing it validates and then closes the window.
            get { return new GenericRelayCommand<object>(this.AcceptChanges, this.CanAcceptChanges); }
        }
        public ICommand CloseWindowCommand
        {
            get { return new GenericRelayCommand<object>(this.CloseWindow); }
        }
        public ICommand ViewWindowClosingCommand
        {
            // All the work is in the can-execute predicate, which may prompt the user and save;
            // the execute part does nothing.
            get { return new RelayCommand(this.ViewWindowClosing, this.IsAllowedToCloseWindow); }
        }
        public ICommand ViewWindowClosedCommand
        {
            get { return new RelayCommand(this.ViewWindowClosed); }
        }

        //
        // Properties
        //
        public bool ChangesHasBeenAccepted
        {
            get { return this.changesHasBeenAccepted; }
            private set { this.changesHasBeenAccepted = value; }
        }
        public Window OwnerWindow
        {
            get { return this.ownerWindow; }
            set { this.ownerWindow = value; }
        }
        public bool ThereAreChangesToSave
        {
            get { return this.thereAreChangesToSave; }
            protected set
            {
                // The equality guard raises a notification only on a real transition, so many
                // edits in a row notify once.
                if (this.thereAreChangesToSave == value)
                {
                    return;
                }

                this.thereAreChangesToSave = value;
                this.NotifyPropertyChanged(this, "ThereAreChangesToSave");
            }
        }
        public SigningPerson SigningPerson
        {
            get { return this.signingPerson; }
            protected set { this.signingPerson = value; }
        }

        #endregion // ENCAPSULATION

        #region EVENT HANDLERS

        /// <summary>
        /// Raises "SigningPerson" with this view model as sender, then forwards the original
        /// property name with the person as sender. Only after that does it mark the edits unsaved.
        /// </summary>
        void SigningPersonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(this, "SigningPerson");
            this.NotifyPropertyChanged(sender, e.PropertyName);
            this.ThereAreChangesToSave = true;
        }

        #endregion // EVENT HANDLERS

        #region PRIVATE METHODS

        private void NotifyPropertyChanged(object sender, string info)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler == null)
            {
                return;
            }

            handler(sender, new PropertyChangedEventArgs(info));
        }

        private Boolean AcceptChangesCanExecute()
        {
            return this.ThereAreChangesToSave;            
        }
        private StatusOperacji.Status AreSigningPersonChangesValid()
        {
            var errors = new List<string>();

            // A name passes when it is not whitespace and has at most 128 characters. A name of
            // 200 spaces gets both the empty and the length error, while a null name counts as
            // length 0 and gets only the empty error.
            const int MAX_ALLOWED_LENGTH_OF_NAME = 128;
            string nameOfPerson = this.SigningPerson == null ? null : this.SigningPerson.NameOfPerson;
            int lengthOfName = nameOfPerson == null ? 0 : nameOfPerson.Length;

            if (string.IsNullOrWhiteSpace(nameOfPerson))
            {
                errors.Add("Nazwa osoby składającej podpis nie może być pusta.");
            }

            if (lengthOfName > MAX_ALLOWED_LENGTH_OF_NAME)
            {
                errors.Add(string.Format("Nazwa osoby składającej podpis nie może mieć więcej niż {0} znaków.", MAX_ALLOWED_LENGTH_OF_NAME));
            }

            // Both flags are nullable and must be set, and they may not both be true. Any other
            // combination, such as both false, passes.
            if (this.SigningPerson != null)
            {
                if (this.SigningPerson.HasSignedFinancialStatement == null)
                {
                    errors.Add("Nie określono złożenia podpisu na sprawozdaniu finansowym.");
                }

                if (this.SigningPerson.HasSubmittedWrittenSubstantiationOfRefusingToSign == null)
                {
                    errors.Add("Nie określono złożenia pisemnego uzasadnienia odmowy złożenia podpisu.");
                }

                if (this.SigningPerson.HasSignedFinancialStatement == true &&
                    this.SigningPerson.HasSubmittedWrittenSubstantiationOfRefusingToSign == true)
                {
                    errors.Add("Nie można jednocześnie złożyć podpisu i pisemnego uzasadnienia odmowy złożenia podpisu.");
                }
            }

            // Every error is collected before returning, joined by newlines into Details under one
            // shared message.
            return errors.Any()
                ? new StatusOperacji.Status(
                        false,
                        "Wystąpiły poniższe błędy:",
                        string.Join(Environment.NewLine, errors))
                : new StatusOperacji.Status(true);
        }
        /// <summary>
        /// Returns whether validation passed. IsAllowedToCloseWindow passes false, because its own
        /// result decides whether the close goes ahead.
        /// </summary>
        private bool AcceptChanges(bool doesCloseWindow)
        {
            StatusOperacji.Status result = this.AreSigningPersonChangesValid();
            if (!result.Success)
            {
                WPFMessages.Error.Show(result.Message, result.Details, this.OwnerWindow);
                return false;
            }

            // The unsaved flag is cleared before Close. If the closing check runs during Close, it
            // then finds nothing to save and allows closing without a second prompt.
            this.ThereAreChangesToSave = false;
            this.ChangesHasBeenAccepted = true;

            if (doesCloseWindow)
            {
                if(this.OwnerWindow == null)
                {
                    return true;
                }

                this.OwnerWindow.Close();
            }

            return true;
        }
        private void CloseWindow()
        {
            if (this.OwnerWindow == null)
            {
                return;
            }

            this.OwnerWindow.Close();
        }
        /// <summary>
        /// With no unsaved edits, closing is always allowed.
        /// </summary>
        private Boolean IsAllowedToCloseWindow()
        {
            if (this.ThereAreChangesToSave)
            {
                var result = WPFMessages.Question.Show(
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.QuestionToSaveFinancialStatementSignatureAdditionalInfoChangesBeforeClosingWindow,
                    true,
                    "Pomiń",
                    this.OwnerWindow).ResponseEnum;
                // Yes saves without a further Close and allows closing only if validation passes,
                // so invalid data keeps the window open. No discards the edits and allows closing.
                // Any other response keeps the window open.
                switch (result)
                {
				case WPFMessages.Enums.ResponseEnum.Yes:
                    return this.AcceptChanges(false);
				case WPFMessages.Enums.ResponseEnum.No:
                    return true;
                default:
                    return false;
                }
            }

            return true;
        }

        private void ViewWindowClosed()
        {
            // A null person was never subscribed, so there is nothing to detach.
            if (this.SigningPerson == null)
            {
                return;
            }

            this.SigningPerson.PropertyChanged -= this.SigningPersonPropertyChanged; // destroy event handler to finalize object correctly (GC)
        }
        private void ViewWindowClosing()
        {
        }

        #endregion // PRIVATE METHODS

        #region COMMANDS CALLS

        /// <summary>
        /// These adapters ignore the command parameter. Accepting through the command always asks
        /// for the window to close.
        /// </summary>
        private void AcceptChanges(object arg) { this.AcceptChanges(true); }
        private bool CanAcceptChanges(object arg) { return this.AcceptChangesCanExecute(); }
        
        private void CloseWindow(object arg) { this.CloseWindow(); }

        private void ViewWindowClosing(object arg) { this.ViewWindowClosing(); }
        private bool IsAllowedToCloseWindow(object arg) { return this.IsAllowedToCloseWindow(); }

        private void ViewWindowClosed(object arg) { this.ViewWindowClosed(); }

        #endregion // COMMANDS CALLS
    }
}
