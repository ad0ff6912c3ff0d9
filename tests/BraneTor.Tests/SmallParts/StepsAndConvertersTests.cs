using KonwerteryProject;
using MiroTra.AlgorithmSteps;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class StepsAndConvertersTests
    {
        /// <summary>
        /// Subclass only to reach NotifyPropertyChanged, so the event can be raised with the step
        /// as sender instead of the manager.
        /// </summary>
        private class WizardSteps : StepsManager
        {
            public Step Current { get; private set; }

            public void Select(Step step)
            {
                Current = step;
                NotifyPropertyChanged(step, nameof(Current));
            }
        }

        [Fact]
        public void StepChangeIsNotifiedWithTheChosenSender()
        {
            var steps = new WizardSteps();
            var step = new Step { OrdinalNumber = 2, Title = "Podpis" };
            object sender = null;
            string name = null;
            // The first Select runs before subscribing, so the handler records only the second
            // call. Selecting the same step again must still raise the event.
            steps.Select(step);
            steps.PropertyChanged += (s, e) => { sender = s; name = e.PropertyName; };

            steps.Select(step);

            Assert.Same(step, sender);
            Assert.Equal("Current", name);
        }

        [Fact]
        public void TypesConverterConvertsOrGivesDefault()
        {
            // Text that does not parse and null both give default(T) instead of throwing.
            Assert.Equal(12, TypesConverter.Convert<int>("12"));
            Assert.True(TypesConverter.Convert<bool>(1));
            Assert.Equal(0, TypesConverter.Convert<int>("abc"));
            Assert.Equal(0m, TypesConverter.Convert<decimal>(null));
        }
    }
}
