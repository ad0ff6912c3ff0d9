using ClassExtensionProject;
using System.ComponentModel;

namespace BraneTor.Kontrolki.Printing.Entities
{
    /// <summary>
    /// A bindable page entry that holds a position, a page number and a selection flag. It raises
    /// PropertyChanged only when one of these values actually changes. Each event carries a
    /// property name produced by MembersOf&lt;PageNumberInfo&gt;.GetName from a lambda rather than
    /// a string literal.
    /// </summary>
    public class PageNumberInfo: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // Varible       
        int index;
        int pageNumber;
        bool isSelected;
        
        // Properties
        public int Index
        {
            get { return index; }
            set {
                // Comparing before assigning keeps a repeated write, such as setting Index to 3
                // twice, from notifying bound views a second time.
                if (index != value)
                {
                    index = value;
                    OnPropertyChanged(MembersOf<PageNumberInfo>.GetName(x => x.Index));
                }
            }
        }

        public int PageNumber
        {
            get { return pageNumber; }
            set { 
                if (pageNumber != value)
                {
                    pageNumber = value;
                    OnPropertyChanged(MembersOf<PageNumberInfo>.GetName(x => x.PageNumber));
                }
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { 
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged(MembersOf<PageNumberInfo>.GetName(x => x.IsSelected));
                }
            }
        }

        

        // Constructor
        public PageNumberInfo()
        {
            // The fields already default to 0 and false. These assignments therefore fail the
            // equality checks and raise no events during construction.
            Index = 0;
            PageNumber = 0;
            IsSelected = false;
        }

        // OnPropertyChanged
        void OnPropertyChanged(string name)
        {
            // Copying the delegate first means that a subscriber removed between the null check
            // and the call cannot leave a null handler being invoked.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        
    }
}
