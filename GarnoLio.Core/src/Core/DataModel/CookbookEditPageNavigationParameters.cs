/*
 * Plain holder for three values: a new-or-existing flag, a cookbook id and a list of recipe ids.
 */
using System.Collections.Generic;
using GarnoLio.Core.Interface;

namespace GarnoLio.Core.DataModel
{
    public class CookbookEditPageNavigationParameters
    {
        public bool IsNew;
        public string CookbookId;
        public List<string> RecipeIds;
    }
}
