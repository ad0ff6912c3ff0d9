using System.Runtime.CompilerServices;

// The tests call the program's internal classes (MailService) as its windows do.
[assembly: InternalsVisibleTo("BraneTor.Tests")]
