/*
 * StepsManager implements INotifyPropertyChanged so that bound listeners can be told which
 * property changed, raised through NotifyPropertyChanged.
 */
using System.ComponentModel;

namespace MiroTra.AlgorithmSteps
{
	/// <summary>
	/// Database holding all steps for this demonstration
	/// </summary>
    public class StepsManager : INotifyPropertyChanged
    {
        #region " INotifyPropertyChanged Implementation "

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The sender argument is passed through to handlers as given, so it need not be this
        /// object.
        /// </summary>
        protected void NotifyPropertyChanged(object sender,string propertyName)
        {
            // With no subscribers the event is null, and this check skips raising it.
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    } // StepsManager

} // MiroTra.AlgorithmSteps
