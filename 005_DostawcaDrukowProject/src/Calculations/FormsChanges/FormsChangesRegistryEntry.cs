/*
 * Holds one opened calculation form, set once in the constructor and readable but not replaceable
 * from outside the class.
 */
namespace DostawcaDrukowProject.Calculations.FormsChanges
{
  using DostawcaDrukowProject.Calculations.Interfaces;

  public class FormsChangesRegistryEntry
  {
    public FormsChangesRegistryEntry(ICalculationOpenedForm openedForm)
    {
      this.OpenedForm = openedForm;
      return;
    }

    public ICalculationOpenedForm OpenedForm { get; private set; }
  }
}
