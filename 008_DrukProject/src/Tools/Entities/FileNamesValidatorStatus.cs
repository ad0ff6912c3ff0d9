namespace DrukProject.Tools.Entities
{
    /// <summary>
    /// Reprezentuje informacje dotyczące normalizacji nazw pliku.    
    /// </summary>
    public class FileNamesValidatorStatus
    {
        /// <summary>
        /// informacje zwrotna o stanie sprawdzenia a dokładniej czy udalo sie 
        /// znormalizować nazwe pliku
        /// </summary>
        public StatusOperacji.Status Status { get; set; }
        /// <summary>
        /// w przypadku anulowania procesu przez użytkonika nazwa właściwa
        /// wprowadzana automatycznie przez proces
        /// </summary>
        public string SuggestedFileNameAfterValidation { get; set; }
        /// <summary>
        /// informuje czy uzytkownik anulował proces normalizajcyjny
        /// </summary>
        public bool UserCanceledNormalization { get; set; }
        public bool FileNameAlreadyExist { get; set; }

        /// <summary>
        /// Only the cancel flag is set here. Status, the suggested name and FileNameAlreadyExist
        /// keep their defaults (the enum's default, null, false) until the caller assigns them.
        /// </summary>
        public FileNamesValidatorStatus(bool userCanceledNormalization)
        {
            this.UserCanceledNormalization = userCanceledNormalization;
        }

        public FileNamesValidatorStatus(StatusOperacji.Status status, bool fileNameAlreadyExist)
        {
            this.Status = status;
            this.FileNameAlreadyExist = fileNameAlreadyExist;
        }

        public FileNamesValidatorStatus(StatusOperacji.Status status, string suggestedFileNameAfterValidation, bool fileNameAlreadyExist)
            : this(status, fileNameAlreadyExist)
        {
            this.SuggestedFileNameAfterValidation = suggestedFileNameAfterValidation;
        }
    }
}
