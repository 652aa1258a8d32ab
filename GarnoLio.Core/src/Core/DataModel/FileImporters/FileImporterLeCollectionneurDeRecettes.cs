/*
 * Provides only a display description, the .zip extension and a localized message asking users to
 * email support. This type has no import logic for these files.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterLeCollectionneurDeRecettes
    {
        public static string FileNameDescription => FileImporter.FileNameDescription("Le Collectionneur De Recettes", FileExtensions);
        public static List<string> FileExtensions => new List<string> { ".zip" };
        public static string ImportMessage => AppResources.ImportFile_Please_email_our_support_line_for_assistance_with_importing_recipes_from_this_app; 
    }
}
