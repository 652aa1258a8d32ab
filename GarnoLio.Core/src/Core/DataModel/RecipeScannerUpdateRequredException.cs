/*
 * Exception type with only a parameterless constructor, carrying no message or data.
 */
using System;

namespace GarnoLio.Core.DataModel
{
    public class RecipeScannerUpdateRequredException : Exception
    {
        public RecipeScannerUpdateRequredException()
        {
        }
    }
}
