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
    }
}
