using System.Collections.Generic;

namespace GarnoLio.Core.Sync
{
    /// <summary>
    /// Basic overcomplication copied from web API temporarily 
    /// to support existing code that checks for errors in this form.
    /// </summary>
    public class ModelValidationResult
    {
        public Dictionary<string, List<string>> ModelState { get; private set; }

        public ModelValidationResult()
        {
            ModelState = new Dictionary<string, List<string>>();            
        }

        /// <summary>
        /// Flattens the messages of every key into one list; the keys themselves are dropped and an
        /// empty state gives an empty list.
        /// </summary>
        public List<string> GetErrors()
        {
            List<string> errors = new List<string>();

            foreach (var kvp in ModelState)
            {
                foreach (string errorMsg in kvp.Value)
                {
                    errors.Add(errorMsg);
                }
            }

            return errors;
        }
    }
}
