/*
 * Holds the error and error_description strings of a sign-in result.
 */
namespace GarnoLio.Core.Sync
{
    public class SignInResult
    {
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
