using System;
using DostawcaDrukowProject.Events;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk
    {
        // The delegates behind the events that OtwartyDruk.2 declares with accessors and OtwartyDruk.6 raises.
        private EventHandler<ChcePokazacSlownikEventArgs> oQBKjNJdlf;
        private EventHandler Tu5KHp9qvp;
        private EventHandler<ChcePokazacKomunikatEventArgs> Y0fKJ8sD8K;
        private EventHandler zOaKPL2yUZ;

        // The fields behind the properties and flags that the pieces use under these names and OtwartyDruk.cs does not declare.
        private bool oOFKdv8vlx;
        private System.Windows.Controls.Control MlLK7lApji;
        private bool QkuKu1j0H1;
        private bool iDxKOvlZxC;
        private bool uMKKQOiOu0;
        private bool rejKxRq04t;
    }
}
