/*
 * Feeds garnolio: URIs to ProtocolHandler.TryParse and checks which handler type comes back and
 * what it reads from the path and query, including links whose required value is missing and a URI
 * built by LaunchUri.
 */
using System;
using GarnoLio.Common;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// garnolio: links as the app's ShareHandlerPage receives them.
    /// </summary>
    public class ProtocolHandlerTests
    {
        [Fact]
        public void TryParse_picks_the_handler_of_each_link()
        {
            // A bare id=42 with no path names a recipe to view.
            Assert.True(ProtocolHandler.TryParse(new Uri("garnolio:id=42"), out var view));
            Assert.Equal("42", Assert.IsType<ViewRecipeProtocolHandler>(view).RecipeId);

            // A repeated id key collects every value in order, and index is read as a number.
            Assert.True(ProtocolHandler.TryParse(new Uri("garnolio:recipe?index=1&id=a&id=b"), out var recipe));
            var recipeHandler = Assert.IsType<RecipeProtocolHandler>(recipe);
            Assert.Equal(1, recipeHandler.Index);
            Assert.Equal(new[] { "a", "b" }, recipeHandler.RecipeIds);

            Assert.True(ProtocolHandler.TryParse(new Uri("garnolio:shoppinglist?addnew=true&id=s1"), out var list));
            var listHandler = Assert.IsType<ShoppingListProtocolHandler>(list);
            Assert.Equal("s1", listHandler.ShoppingListId);
            Assert.True(listHandler.AddNew);

            Assert.True(ProtocolHandler.TryParse(new Uri("garnolio:home"), out var home));
            Assert.IsType<HomeProtocolHandler>(home);
        }

        [Fact]
        public void TryParse_gives_no_handler_for_an_unknown_path()
        {
            // On failure TryParse returns false and the out handler is null.
            Assert.False(ProtocolHandler.TryParse(new Uri("garnolio:nothing-here"), out var handler));
            Assert.Null(handler);
        }

        [Fact]
        public void Links_missing_a_value_give_no_handler_or_leave_the_value_out()
        {
            // Each of these lacks the value its link needs, so parsing fails rather than giving a
            // handler.
            Assert.False(ProtocolHandler.TryParse(new Uri("garnolio:meal"), out _));
            Assert.False(ProtocolHandler.TryParse(new Uri("garnolio:mealplanner?date"), out _));
            Assert.False(ProtocolHandler.TryParse(new Uri("garnolio:sharephotos"), out _));
            Assert.False(ProtocolHandler.TryParse(new Uri("garnolio:adduri=recipe"), out _));

            // Here a key without a value is kept: index falls back to 0 and a bare id reads as the
            // empty string.
            Assert.True(ProtocolHandler.TryParse(new Uri("garnolio:recipe?index&id=a"), out var recipe));
            Assert.Equal(0, ((RecipeProtocolHandler)recipe).Index);
            Assert.Equal(new[] { "a" }, ((RecipeProtocolHandler)recipe).RecipeIds);
            Assert.True(ProtocolHandler.TryParse(new Uri("garnolio:shoppinglist?id"), out var list));
            Assert.Equal("", ((ShoppingListProtocolHandler)list).ShoppingListId);
        }

        [Fact]
        public void A_view_link_reads_back_its_recipe_id()
        {
            // LaunchUri and TryParse round-trip: the id written into the link is read back
            // unchanged.
            var uri = new ViewRecipeProtocolHandler("abc-1").LaunchUri();
            Assert.True(ProtocolHandler.TryParse(uri, out var handler));
            Assert.Equal("abc-1", ((ViewRecipeProtocolHandler)handler).RecipeId);
        }
    }
}
