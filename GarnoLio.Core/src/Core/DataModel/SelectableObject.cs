using System.Collections.Generic;
using System.Linq;
using GarnoLio.Core.Common;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A value shown in a list with a check box.
    /// </summary>
    public class SelectableObject<T> : BindableBase
    {
        private T value;
        private bool isChecked;

        public T Value { get { return value; } set { SetProperty(ref this.value, value); } }
        public bool IsChecked { get { return isChecked; } set { SetProperty(ref isChecked, value); } }
    }

    public static class SelectableObjectExtensions
    {
        /// <summary>
        /// Wraps each value, none checked.
        /// </summary>
        public static List<SelectableObject<T>> ToSelectableObjectList<T>(this IEnumerable<T> values)
        {
            return values.Select(v => new SelectableObject<T> { Value = v }).ToList();
        }
    }
}
