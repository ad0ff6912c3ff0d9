/*
 * Contract that builds request addresses for finding subjects by NIP, REGON or account number, or
 * checking an account against a NIP or REGON, with the date passed as a string.
 */
namespace CheckingVatStatus.Interfaces
{
    public interface IServerAddressManager
    {
        string SearchByNipGetAddress(string nip, string date);
        string SearchByRegonGetAddress(string regon, string date);
        string SearchByAccountGetAddress(string accountNumber, string date);
        string CheckAccountByNipGetAddress(string nip, string account, string date);
        string CheckAccountByRegonGetAddress(string regon, string account, string date);
    }
}
