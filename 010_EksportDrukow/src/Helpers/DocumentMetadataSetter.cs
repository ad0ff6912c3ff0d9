/*
 * Holds creator-subject and author strings in plain fields behind getter and setter methods, with
 * no validation, and both stay null until set.
 */
namespace EksportDrukow.Helpers
{
  internal class DocumentMetadataSetter
  {
  private string creatorSubject;
  private string author;

  public string GetCreatorSubject()
  {
    return this.creatorSubject;
  }

  public void SetCreatorSubject(string value)
  {
    this.creatorSubject = value;
  }

  internal string GetAuthor()
  {
    return this.author;
  }

  internal void SetAuthor(string value)
  {
    this.author = value;
  }
  }

}
