/*
 * Keeps recipe photos in the app's temp folder and builds unique temp file names.
 * SaveRecipePhotosToTempFile writes each of a recipe's ten photo slots to its own file named
 * prefix plus slot digit, and RestoreRecipePhotosFromTempFile reads the same names back, so both
 * calls must use the same prefix. Photos pass through ObjectSerializer on save and back through it
 * on restore, so the two paths must stay paired. DeleteRecipePhotosTempFiles removes that set of
 * files, and DeleteOldPhotoTempFiles sweeps stale files by prefix.
 */
using System.IO;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Common
{
    public class RecipePhotoFileUtils
    {
        /// <summary>
        /// These prefixes are also the match patterns in DeleteOldPhotoTempFiles; a new prefix used
        /// for temp photos must be added there too or its files are never swept.
        /// </summary>
        public const string RecipeEditPageRecipePhotoTempFileNamePrefix = "RecipeEditPageRecipePhoto";
        public const string RecipeScanPreviewPageRecipePhotoTempFileNamePrefix = "RecipeScanPreviewPageRecipePhoto";
        public const string CameraPhotoTempFileNamePrefix = "CameraPhoto";

        /// <summary>
        /// Path.GetRandomFileName returns a random 8.3 name; dropping its extension gives, for
        /// example, "CameraPhoto-" followed by eight random characters.
        /// </summary>
        public static string GetTempFileNameBase(string fileNamePrefix)
        {
            // Merge unique name with file name prefix
            return fileNamePrefix + "-" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
        }

        public static string GetTempFileName(string fileNamePrefix)
        {
            // Get unique name with file name prefix
            return GetTempFileNameBase(fileNamePrefix) + ".tmp";
        }

        /// <summary>
        /// Returns a full path inside the temp folder rather than a bare file name.
        /// </summary>
        public static string GetCameraPhotoTempFileNameAndPath()
        {
            return FileUtils.TempFile(GetTempFileName(CameraPhotoTempFileNamePrefix));
        }

        /// <summary>
        /// Slot Photo maps to digit 0 and Photo1 to Photo9 to digits 1 to 9; for example prefix
        /// "RecipeEditPageRecipePhoto" stores Photo3 as "RecipeEditPageRecipePhoto3.tmp".
        /// </summary>
        public static void SaveRecipePhotosToTempFile(Recipe recipe, string tempFileNamePrefix, bool clearPhotos)
        {
            SaveOrDeleteTempFile(recipe.Photo, tempFileNamePrefix + "0.tmp");
            SaveOrDeleteTempFile(recipe.Photo1, tempFileNamePrefix + "1.tmp");
            SaveOrDeleteTempFile(recipe.Photo2, tempFileNamePrefix + "2.tmp");
            SaveOrDeleteTempFile(recipe.Photo3, tempFileNamePrefix + "3.tmp");
            SaveOrDeleteTempFile(recipe.Photo4, tempFileNamePrefix + "4.tmp");
            SaveOrDeleteTempFile(recipe.Photo5, tempFileNamePrefix + "5.tmp");
            SaveOrDeleteTempFile(recipe.Photo6, tempFileNamePrefix + "6.tmp");
            SaveOrDeleteTempFile(recipe.Photo7, tempFileNamePrefix + "7.tmp");
            SaveOrDeleteTempFile(recipe.Photo8, tempFileNamePrefix + "8.tmp");
            SaveOrDeleteTempFile(recipe.Photo9, tempFileNamePrefix + "9.tmp");

            // Clearing comes after all ten writes, so the in-memory photos are dropped only once
            // they have been written to disk.
            if(clearPhotos)
            {
                ClearPhotos(recipe);
            }
        }

        /// <summary>
        /// A null photo deletes its file, so a later restore cannot bring back a photo left over
        /// from an earlier save with the same prefix.
        /// </summary>
        public static void SaveOrDeleteTempFile(byte[] photo, string tempFileName)
        {
            if(photo != null)
            {
                FileUtils.CreateTempFileFromByteArray(tempFileName, ObjectSerializer.Serialize(photo));
            }
            else
            {
                FileUtils.DeleteFile(tempFileName);
            }
        }

        public static void RestoreRecipePhotosFromTempFile(Recipe recipe, string tempFileNamePrefix)
        {
            // Clearing first makes any slot without a file end up null instead of keeping the
            // value the recipe held before.
            ClearPhotos(recipe);

            if (FileUtils.TempFileExists(tempFileNamePrefix + "0.tmp"))
            {
                recipe.Photo = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "0.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "1.tmp"))
            {
                recipe.Photo1 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "1.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "2.tmp"))
            {
                recipe.Photo2 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "2.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "3.tmp"))
            {
                recipe.Photo3 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "3.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "4.tmp"))
            {
                recipe.Photo4 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "4.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "5.tmp"))
            {
                recipe.Photo5 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "5.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "6.tmp"))
            {
                recipe.Photo6 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "6.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "7.tmp"))
            {
                recipe.Photo7 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "7.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "8.tmp"))
            {
                recipe.Photo8 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "8.tmp"));
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "9.tmp"))
            {
                recipe.Photo9 = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(tempFileNamePrefix + "9.tmp"));
            }
        }

        /// <summary>
        /// Checks each of the ten slot files before deleting it.
        /// </summary>
        public static void DeleteRecipePhotosTempFiles(string tempFileNamePrefix)
        {
            if (FileUtils.TempFileExists(tempFileNamePrefix + "0.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "0.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "1.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "1.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "2.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "2.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "3.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "3.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "4.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "4.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "5.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "5.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "6.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "6.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "7.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "7.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "8.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "8.tmp");
            }

            if (FileUtils.TempFileExists(tempFileNamePrefix + "9.tmp"))
            {
                FileUtils.DeleteFile(tempFileNamePrefix + "9.tmp");
            }
        }

        /// <summary>
        /// Only files whose names start with one of the three prefixes and were last written more
        /// than seven days ago (UTC) are deleted; newer files are kept because a page may still be
        /// using them.
        /// </summary>
        public static void DeleteOldPhotoTempFiles()
        {
            // Delete temp photo files on app startup to make sure they do not pile up from App crashes
            string[] tempFilesPaths = Directory.GetFiles(FileUtils.TempFolder);
            // Matching is on the file name alone, so the temp folder path does not take part in
            // the prefix check.
            var matchingTempFilesPaths = tempFilesPaths.Where(f => Path.GetFileName(f).StartsWith(RecipePhotoFileUtils.RecipeEditPageRecipePhotoTempFileNamePrefix) ||
                                                                    Path.GetFileName(f).StartsWith(RecipePhotoFileUtils.RecipeScanPreviewPageRecipePhotoTempFileNamePrefix) ||
                                                                    Path.GetFileName(f).StartsWith(RecipePhotoFileUtils.CameraPhotoTempFileNamePrefix));
            foreach (var tempFilePath in matchingTempFilesPaths)
            {
                try
                {
                    if (File.GetLastWriteTimeUtc(tempFilePath) < DateTime.UtcNow.AddDays(-7))
                    {
                        File.Delete(tempFilePath);
                    }
                }
                catch
                {
                    // Can't do anything if we can't delete the file, so ignore exceptions
                }
            }
        }

        /// <summary>
        /// Sets all ten photo slots to null.
        /// </summary>
        private static void ClearPhotos(Recipe recipe)
        {
            recipe.Photo = null;
            recipe.Photo1 = null;
            recipe.Photo2 = null;
            recipe.Photo3 = null;
            recipe.Photo4 = null;
            recipe.Photo5 = null;
            recipe.Photo6 = null;
            recipe.Photo7 = null;
            recipe.Photo8 = null;
            recipe.Photo9 = null;
        }
    }
}
