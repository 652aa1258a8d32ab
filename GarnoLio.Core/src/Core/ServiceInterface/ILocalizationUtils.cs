/*
 * Reads the platform's default language and region code, and sets the app's language.
 */
namespace GarnoLio.Core.ServiceInterface
{
    public interface ILocalizationUtils
    {
        string GetDefaultLanguage();

        void SetLanguage(string language);

        string GetRegionCode();
    }
}
