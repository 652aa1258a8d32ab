/*
 * Builds the built-in shopping list categories, and the item names that belong to them, from one
 * static table of resource keys. Each tuple pairs a category's resource key with a space-separated
 * run of item keys. DefaultCategories turns the tuples into categories ranked by table order, and
 * DefaultCategoryItems expands every run into items tied back to their category. Both methods
 * derive ids through DefaultDataId from the same keys, and that is the only link between an item
 * and its category. Both also look names up in the app's resources when called, so the result
 * follows AppResources.Culture at call time.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public partial class ShoppingListCategoryData
    {
        /// <summary>
        /// The default categories in the order they are shown, each with the SLCI_ string keys
        /// (without the prefix) of the item names that belong to it.
        /// </summary>
        private static readonly (string CategoryKey, string ItemKeys)[] DefaultCategoryData =
        {
            (nameof(AppResources.ShoppingListCategory_Produce),
                "Apples Apricots Artichokes Arugula Asparagus Aubergines Avocados Baby_Carrots Baby_Corn Baby_Spinach " +
                "Bananas Basil Bean_Sprouts Beetroot Beets Bell_Peppers Berries Blackberries Blueberries Bok_Choy " +
                "Broccoli Brussel_Sprouts Butternut_Squash Button_Mushrooms Cabbage Cantaloupe Capsicums Carrots " +
                "Cauliflower Celeriac Celery Cherries Cherry_Tomatoes Chili Chives Chopped_Fresh_Parsley Cilantro " +
                "Clementines Coriander Corn Corn_On_The_Cob Courgettes Cranberries Cucumber Dill Eggplant Fennel Figs " +
                "Flat_Leaf_Parsley French_Beans Fresh_Basil Fresh_Cilantro Fresh_Coriander Fresh_Dill Fresh_Mint " +
                "Fresh_Parsley Fresh_Rosemary Fresh_Thyme Fruit Fruit_Salad Garlic Ginger Grape_Tomatoes Grapefruit " +
                "Grapes Green_Beans Green_Bell_Pepper Green_Onions Green_Peppers Greens Iceberg_Lettuce Jalapeno Kale " +
                "Kiwi Leeks Lemongrass Lemons Lettuce Limes Mandarins Mange_Tout Mango Melon Mint Mint_Leaves " +
                "Mixed_Salad Mushrooms Nectarines New_Potatoes Okra Onions Oranges Pak_Choi Parsley Parsnips Peaches " +
                "Pears Peas Peppers Pineapple Plantains Plums Pomegranate Potatoes Pumpkin Radishes Raspberries " +
                "Red_Bell_Peppers Red_Cabbage Red_Capsicums Red_Chilli Red_Grapes Red_Onions Red_Peppers Red_Potatoes " +
                "Rocket Romaine_Lettuce Rosemary Russet_Potatoes Sage Salad Salad_Greens Satsumas Scallions Shallots " +
                "Snow_Peas Spinach Spring_Onions Sprouts Strawberries"),
            (nameof(AppResources.ShoppingListCategory_Bakery),
                "Bagels Baguette Blueberry_Muffins Bread Bread_Rolls Brownies Buns Ciabatta Cinnamon_Rolls " +
                "Corn_Tortillas Croissants Cupcakes Donuts English_Muffins Flour_Tortillas French_Bread Garlic_Bread " +
                "Hamburger_Buns Hot_Dog_Buns Italian_Bread Muffins Naan Paninis Pita_Bread Rolls Rye_Bread " +
                "Sourdough_Bread"),
            (nameof(AppResources.ShoppingListCategory_Meat),
                "Bacon Beef Beef_Mince Breakfast_Sausage Brisket Burgers Chicken Chicken_Breasts Chicken_Drumsticks " +
                "Chicken_Fillets Chicken_Legs Chicken_Livers Chicken_Strips Chicken_Tenders Chicken_Thighs " +
                "Chicken_Wings Chuck_Roast Ground_Beef Ground_Chicken Ground_Pork Ground_Turkey Hamburgers Hot_Dogs " +
                "Italian_Sausage Lamb Lamb_Chops Lamb_Mince Meatballs Mince Pork Pork_Belly Pork_Chops Pork_Fillet " +
                "Pork_Loin Pork_Mince Pork_Ribs Pork_Roast Pork_Shoulder Pork_Tenderloin Pot_Roast Rib_Eye_Steak Ribs " +
                "Sausage Sirloin Smoked_Sausage Steak"),
            (nameof(AppResources.ShoppingListCategory_Seafood),
                "Anchovies Clams Cod Crab Fish Haddock Lobster Mussels Oysters Prawns Salmon Sardines Scallops Shrimp " +
                "Smoked_Salmon Squid"),
            (nameof(AppResources.ShoppingListCategory_Deli),
                "Black_Olives Bologna Chorizo Coleslaw Corned_Beef Green_Olives Guacamole Ham Lunch_Meat Meatloaf " +
                "Olives Pancetta Pastrami Pate Pepperoni Pizza_Toppings Potato_Salad Prosciutto Salami Sliced_Ham"),
            (nameof(AppResources.ShoppingListCategory_Dairy),
                "Almond_Milk American_Cheese Blue_Cheese Brie Butter Buttermilk Camembert Cashew_Milk Cheddar_Cheese " +
                "Cheese Cheese_Slices Cheese_Sticks Chocolate_Milk Coffee_Creamer Cottage_Cheese Cream Cream_Cheese " +
                "Creamer Creme_Fraiche Custard Double_Cream Eggs Feta Ghee Goat_Cheese Gorgonzola Gouda Greek_Yogurt " +
                "Gruyere Half_And_Half Halloumi Heavy_Cream Margarine Mascarpone Milk Mozzarella Munster_Cheese " +
                "Parmesan_Cheese Pepper_Jack_Cheese Powdered_Milk Provolone_Cheese Ricotta Romano_Cheese " +
                "Salted_Butter Sharp_Cheddar Shredded_Cheese Single_Cream Skimmed_Milk Sliced_Cheese Sour_Cream " +
                "Soy_Milk String_Cheese"),
            (nameof(AppResources.ShoppingListCategory_Frozen_Food),
                "Chicken_Nuggets Fish_Fingers French_Fries Fries Frozen_Berries Frozen_Blueberries Frozen_Broccoli " +
                "Frozen_Carrots Frozen_Chicken Frozen_Corn Frozen_Fish Frozen_Fries Frozen_Fruit Frozen_Green_Beans " +
                "Frozen_Mango Frozen_Peas Frozen_Pizza Frozen_Raspberries Frozen_Shrimp Frozen_Spinach " +
                "Frozen_Strawberries Frozen_Vegetables Hash_Browns Ice Ice_Cream Pizza Popsicles"),
            (nameof(AppResources.ShoppingListCategory_Breakfast_Cereal),
                "Bisquick Bran_Flakes Breakfast_Bars Cereal Cheerios Corn_Flakes Frosted_Flakes Granola Grape_Nuts " +
                "Honey_Nut_Cheerios Maple_Syrup Muesli Oatmeal Oats Pancake_Mix Pancake_Syrup Pop_Tarts Porridge " +
                "Raisin_Bran Rolled_Oats Special_K"),
            (nameof(AppResources.ShoppingListCategory_Grains_Pasta_Rice),
                "Angel_Hair_Pasta Arborio_Rice Basmati_Rice Brown_Rice Couscous Egg_Noodles Fettuccine Gnocchi " +
                "Jasmine_Rice Lasagna Linguine Macaroni Noodles Pasta Penne Polenta Quinoa Ramen_Noodles Ravioli Rice " +
                "Rice_Noodles Rice_Pilaf Risotto_Rice Semolina Spaghetti Spanish_Rice"),
            (nameof(AppResources.ShoppingListCategory_Canned_Goods_Soups),
                "Artichoke_Hearts Baked_Beans Bamboo_Shoots Beef_Broth Beef_Stock Black_Beans Canned_Chicken " +
                "Canned_Corn Canned_Fruit Canned_Mushrooms Canned_Pineapple Canned_Tomatoes Canned_Tuna " +
                "Cannellini_Beans Chicken_Broth Chicken_Noodle_Soup Chicken_Stock Chickpeas Chili_Beans " +
                "Chopped_Tomatoes Coconut_Cream Coconut_Milk Condensed_Milk Cream_Of_Chicken_Soup " +
                "Cream_Of_Mushroom_Soup Crushed_Tomatoes Evaporated_Milk Kidney_Beans Lentils Mushroom_Soup " +
                "Onion_Soup Passata Pineapple_Chunks Pinto_Beans Refried_Beans Sauerkraut Soup Split_Peas"),
            (nameof(AppResources.ShoppingListCategory_Condiments_Sauces_Spices),
                "Alfredo_Sauce Allspice Almond_Butter Apple_Cider_Vinegar Apple_Sauce Apricot_Jam Bacon_Bits " +
                "Balsamic_Vinegar Barbecue_Sauce Bay_Leaves Bbq_Sauce Black_Pepper Caesar_Dressing Cajun_Seasoning " +
                "Canola_Oil Capers Cardamom Cayenne_Pepper Celery_Salt Chili_Powder Chili_Sauce Chocolate_Sauce " +
                "Chutney Cider_Vinegar Cinnamon Cinnamon_Sticks Cloves Cocktail_Sauce Coconut_Oil Cooking_Oil " +
                "Cooking_Spray Coriander_Seeds Cranberry_Sauce Croutons Cumin Curry_Paste Curry_Powder Dijon_Mustard " +
                "Dried_Basil Dried_Oregano Dried_Parsley Dried_Thyme Dry_Mustard Enchilada_Sauce " +
                "Extra_Virgin_Olive_Oil Fajita_Seasoning Fennel_Seeds Fish_Sauce Five_Spice Garam_Masala Garlic_Paste " +
                "Garlic_Powder Garlic_Salt Gravy Ground_Cinnamon Ground_Cloves Ground_Coriander Ground_Cumin " +
                "Ground_Ginger Groundnut_Oil Hoisin_Sauce Honey Horseradish Italian_Dressing Jam Jelly Ketchup " +
                "Kosher_Salt Lemon_Juice Lime_Juice Low_Calorie_Cooking_Spray Mango_Chutney Marinara_Sauce Marjoram " +
                "Mayonnaise Minced_Garlic Mint_Sauce Mirin Mixed_Herbs Molasses Mustard Mustard_Seeds Nutmeg Oil " +
                "Olive_Oil Olive_Oil_Spray Onion_Powder Oregano Oyster_Sauce Paprika Pasta_Sauce Peanut_Butter " +
                "Peanut_Oil Pepper Peppercorns Pesto Picante_Sauce Pickles Pizza_Sauce Poppy_Seeds Ranch_Dressing " +
                "Raspberry_Jam Red_Curry_Paste Red_Pepper_Flakes Red_Wine_Vinegar Relish Rice_Vinegar Rice_Wine " +
                "Rice_Wine_Vinegar Rock_Salt Saffron Salad_Cream Salad_Dressing Salsa Salt Sea_Salt Sesame_Oil " +
                "Sesame_Seeds Smoked_Paprika Soy_Sauce Spaghetti_Sauce Strawberry_Jam Stuffing"),
            (nameof(AppResources.ShoppingListCategory_Cooking_Baking),
                "All_Purpose_Flour Almond_Flour Baking_Powder Baking_Soda Bicarbonate_Of_Soda Bread_Crumbs " +
                "Bread_Flour Brown_Sugar Brownie_Mix Cake_Mix Caramel_Sauce Caster_Sugar Chocolate_Chips Cocoa_Powder " +
                "Coconut Coconut_Flour Corn_Flour Corn_Starch Corn_Syrup Cornmeal Cream_Of_Tartar Dark_Brown_Sugar " +
                "Dark_Chocolate Filo_Pastry Flour Frosting Gelatin Golden_Syrup Granulated_Sugar Ground_Almonds Icing " +
                "Icing_Sugar Jello Lard Light_Brown_Sugar Marshmallows Panko Pastry Pine_Nuts Plain_Flour " +
                "Powdered_Sugar Puff_Pastry Raw_Sugar Rice_Flour Self_Raising_Flour Shortening Sprinkles " +
                "Strong_White_Flour Sugar"),
            (nameof(AppResources.ShoppingListCategory_Cookies_Snacks_Candy),
                "Almonds Beef_Jerky Biscuits Candy Cashews Chestnuts Chips Chocolate Cookies Corn_Chips Crackers " +
                "Crisps Dates Doritos Dried_Cranberries Dried_Fruit Graham_Crackers Granola_Bars Gum Hazelnuts " +
                "Mixed_Nuts Nacho_Chips Nachos Nuts Oreos Peanuts Pecans Pistachios Popcorn Potato_Chips Pretzels " +
                "Pringles Pumpkin_Seeds Raisins Rice_Cakes Ritz_Crackers Ryvitas"),
            (nameof(AppResources.ShoppingListCategory_Beverages),
                "Apple_Juice Bottled_Water Chamomile_Tea Club_Soda Coconut_Water Coffee Coffee_Beans Coffee_Filters " +
                "Coffee_Pods Coke Coke_Zero Cordial Cranberry_Juice Cream_Soda Diet_Coke Diet_Pepsi Distilled_Water " +
                "Dr_Pepper Drinking_Chocolate Ginger_Ale Ginger_Beer Grapefruit_Juice Green_Tea Ground_Coffee " +
                "Hot_Chocolate Iced_Tea Instant_Coffee Juice Lemonade Mineral_Water Orange_Juice Peppermint_Tea Pepsi " +
                "Pineapple_Juice Root_Beer Smart_Water Soda Sparkling_Water Sprite Squash"),
            (nameof(AppResources.ShoppingListCategory_Beer_Wine_Spirits),
                "Beer Bourbon Brandy Champagne Cider Dry_Sherry Gin Prosecco Red_Wine Rum Scotch Sherry"),
            (nameof(AppResources.ShoppingListCategory_Baby),
                "Baby_Food Baby_Formula Baby_Wipes Diapers Nappies"),
            (nameof(AppResources.ShoppingListCategory_Beauty_Personal_Care),
                "Advil Aspirin Bar_Soap Bath_Oil Body_Soap Body_Wash Bubble_Bath Conditioner Cotton_Balls Cotton_Buds " +
                "Cough_Drops Dental_Floss Deodorant Floss Hair_Dye Hair_Gel Hairspray Hand_Soap Hand_Wash Ibuprofen " +
                "Kleenex Liquid_Soap Mascara Moisturizer Mouthwash Nail_Polish_Remover Pads Panty_Liners Paracetamol " +
                "Q_Tips Razor_Blades Razors Shampoo Shaving_Cream Shaving_Foam Shower_Gel Soap"),
            (nameof(AppResources.ShoppingListCategory_Housewares),
                "AA_Batteries AAA_Batteries Air_Freshener Aluminum_Foil Baking_Paper Bathroom_Cleaner Batteries " +
                "Bin_Bags Bin_Liners Bleach Brillo_Pads Brush Candles Carpet_Cleaner Charcoal Cling_Film Detergent " +
                "Dish_Soap Dishwasher_Detergent Dishwasher_Liquid Dishwasher_Powder Dishwasher_Salt Dishwasher_Soap " +
                "Dishwasher_Tablets Dryer_Sheets Fabric_Conditioner Fabric_Softener Firelighters Floor_Cleaner " +
                "Flowers Foil Freezer_Bags Furniture_Polish Garbage_Bags Glass_Cleaner Glue Kitchen_Paper " +
                "Kitchen_Roll Laundry_Detergent Laundry_Soap Light_Bulbs Lighters Matches Napkins Oven_Cleaner " +
                "Paper_Plates Paper_Towels Parchment_Paper Plastic_Wrap Pledge Rubber_Gloves Sandwich_Bags Scissors " +
                "Shower_Cleaner Snack_Bags Sponges Stain_Remover Stamps Straws"),
            (nameof(AppResources.ShoppingListCategory_Pet),
                "Cat_Food Cat_Litter Dog_Food")
        };

        /// <summary>
        /// The default categories, named in the app's language, the first shown first and all
        /// above Other. Their ids come from their string keys, so they are the same on every
        /// device.
        /// </summary>
        public static List<ShoppingListCategory> DefaultCategories()
        {
            // Table order becomes display rank. Position is Other's position plus the table length
            // minus the index, so with the 19 tuples Produce at index 0 gets Other+19, Bakery
            // Other+18 and Pet at index 18 Other+1. Every default therefore sits strictly above
            // Other and no two defaults share a position, but inserting or moving a tuple shifts
            // the position of every tuple after it. ResourceManager.GetString returns null for a
            // key that has no resource, so a category key missing from the resources gives a
            // category with a null name rather than an error.
            return DefaultCategoryData
                .Select((data, index) => new ShoppingListCategory
                {
                    Id = DefaultDataId(data.CategoryKey),
                    Name = AppResources.ResourceManager.GetString(data.CategoryKey, AppResources.Culture),
                    Position = OtherCategory.Position + DefaultCategoryData.Length - index
                })
                .ToList();
        }

        /// <summary>
        /// The default item names of every default category, named in the app's language.
        /// </summary>
        public static List<ShoppingListCategoryItem> DefaultCategoryItems()
        {
            // Each run is split on single spaces with empty entries dropped, so the trailing space
            // that ends every concatenated segment keeps names apart ("Baby_Spinach " + "Bananas")
            // and leaves no empty key; without it the two would fuse into one key. Each key gets
            // the SLCI_ prefix, so Apples becomes SLCI_Apples, which is both the resource looked
            // up for the name and the input to the item's id; only the resource text becomes the
            // name. The category id is recomputed here from the category key rather than taken
            // from DefaultCategories, so the two lists agree only while both use DefaultDataId.
            return DefaultCategoryData
                .SelectMany(data => data.ItemKeys
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(itemKey => "SLCI_" + itemKey)
                    .Select(itemKey => new ShoppingListCategoryItem
                    {
                        Id = DefaultDataId(itemKey),
                        Name = AppResources.ResourceManager.GetString(itemKey, AppResources.Culture),
                        ShoppingListCategoryId = DefaultDataId(data.CategoryKey)
                    }))
                .ToList();
        }

        /// <summary>
        /// Turns a resource key into the string id used for both default categories and default
        /// items. Each item's ShoppingListCategoryId matches its category's Id only if this returns
        /// the same result whenever it is given the same key, because the two ids are computed in
        /// separate calls. The SLCI_ prefix keeps item keys distinct from category keys, which all
        /// start with ShoppingListCategory_.
        /// </summary>
        private static string DefaultDataId(string key)
        {
            // The namespace argument is fixed, so only the key varies between calls; renaming a
            // category resource or changing the SLCI_ prefix changes the input the id is derived
            // from.
            return GuidUtils.Create(GuidUtils.IsoOidNamespace, key).ToString();
        }
    }
}
