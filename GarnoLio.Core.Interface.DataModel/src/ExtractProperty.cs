namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The part of a recipe that a selection of scanned or pasted text is extracted into. None, the
    /// zero value, means no single part: the whole recipe, or a preview of the photo only.
    /// </summary>
    public enum ExtractProperty
    {
        None,
        Title,
        ServingSize,
        PreparationTime,
        CookingTime,
        Ingredients,
        Directions,
        Notes,
        Source,
        Category,
        Course,
        Photo
    }
}
