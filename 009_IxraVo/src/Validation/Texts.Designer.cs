namespace IxraVo.Validation {
    
    
    public abstract class Texts {
        public static string GeneralXmlValidationError {
            get {
                return ((string)("This error prevents the form from being saved by Nordazo or uploaded to the system of the Ministry of Finance. {0}" + global::System.Environment.NewLine + global::System.Environment.NewLine + "This error prevents the form from being saved by Nordazo or uploaded to the system of the Ministry of Finance. {0}"));
            }
        }
    }
}
