/*
 * Exposes a run of read-only static string properties on AppResources, one for each resource key
 * from SLCI_Frosting through SLCI_Pak_Choi. Each getter passes its own key literal and
 * resourceCulture to ResourceManager.GetString and returns the result unchanged. Nothing is cached
 * here, so every read performs a new lookup. All getters share the same ResourceManager and
 * resourceCulture, and none depends on another, so the properties can be read in any order. The
 * members sit in character-code order of their keys, with an underscore sorting before any
 * lowercase letter.
 */
namespace Localization.Core {
    public partial class AppResources {
        
        /// <summary>
        /// Callers read this through the type, as AppResources.SLCI_Frosting, with no instance. The
        /// property has no setter, so its text can change only through the resource entry or
        /// resourceCulture, never by assignment. It is a separate key from SLCI_Icing further down,
        /// and each of the two entries is looked up on its own.
        /// </summary>
        public static string SLCI_Frosting {
            get {
                // The key is this string literal, not the property name, so renaming the property
                // leaves the lookup key unchanged. The literal must match the resource entry
                // character for character, including the capitals and underscores. The same holds
                // for every getter in this class.
                return ResourceManager.GetString("SLCI_Frosting", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Frozen_Berries is its own key. It is unrelated to SLCI_Frozen_Blueberries,
        /// SLCI_Frozen_Raspberries and SLCI_Frozen_Strawberries below it, so editing one entry's
        /// text leaves the other three as they are.
        /// </summary>
        public static string SLCI_Frozen_Berries {
            get {
                // The value from GetString is returned as is: this getter adds no null check,
                // default text or trimming. Callers get exactly what the lookup yields for this
                // key under resourceCulture at the moment of the read.
                return ResourceManager.GetString("SLCI_Frozen_Berries", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Blueberries {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Blueberries", resourceCulture);
            }
        }
        
        /// <summary>
        /// This sorts after SLCI_Frozen_Blueberries because, after the shared "SLCI_Frozen_B", 'l'
        /// is 0x6C and 'r' is 0x72. A new Frozen_ key keeps the order only if it is placed by the
        /// same character-by-character comparison.
        /// </summary>
        public static string SLCI_Frozen_Broccoli {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Broccoli", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Carrots {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Carrots", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Chicken {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Chicken", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Corn {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Corn", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Fish {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Fish", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Frozen_Fries" comes before "Frozen_Fruit" because 'i' (0x69) is lower than 'u' (0x75)
        /// at the first point where the two keys differ.
        /// </summary>
        public static string SLCI_Frozen_Fries {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Fries", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Fruit {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Fruit", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Green_Beans {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Green_Beans", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Mango {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Mango", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Peas {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Peas", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Pizza {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Pizza", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Raspberries {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Raspberries", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Shrimp {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Shrimp", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Spinach {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Spinach", resourceCulture);
            }
        }
        
        public static string SLCI_Frozen_Strawberries {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Strawberries", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last member with the Frozen_ stem. SLCI_Fruit follows it because "Fro"
        /// against "Fru" compares 'o' (0x6F) with 'u' (0x75).
        /// </summary>
        public static string SLCI_Frozen_Vegetables {
            get {
                return ResourceManager.GetString("SLCI_Frozen_Vegetables", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Fruit and SLCI_Frozen_Fruit are two independent entries. Reading one never touches
        /// the other, so a maintainer changing one text must edit the other entry separately if
        /// both should match.
        /// </summary>
        public static string SLCI_Fruit {
            get {
                return ResourceManager.GetString("SLCI_Fruit", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Fruit is a full prefix of this key, so it sorts first. The shorter key is a
        /// complete entry in its own right, not a stem that this getter extends at run time: the
        /// whole literal is passed at once.
        /// </summary>
        public static string SLCI_Fruit_Salad {
            get {
                return ResourceManager.GetString("SLCI_Fruit_Salad", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each access runs the getter body again. A caller that reads this property many times,
        /// for example once per row of a list, performs one GetString call per read, because
        /// nothing is stored.
        /// </summary>
        public static string SLCI_Furniture_Polish {
            get {
                return ResourceManager.GetString("SLCI_Furniture_Polish", resourceCulture);
            }
        }
        
        public static string SLCI_Garam_Masala {
            get {
                return ResourceManager.GetString("SLCI_Garam_Masala", resourceCulture);
            }
        }
        
        public static string SLCI_Garbage_Bags {
            get {
                return ResourceManager.GetString("SLCI_Garbage_Bags", resourceCulture);
            }
        }
        
        /// <summary>
        /// Five keys begin with SLCI_Garlic: this one and the Bread, Paste, Powder and Salt
        /// variants below. Each getter passes its own complete literal rather than joining a shared
        /// stem to a suffix, so each is a distinct lookup.
        /// </summary>
        public static string SLCI_Garlic {
            get {
                return ResourceManager.GetString("SLCI_Garlic", resourceCulture);
            }
        }
        
        public static string SLCI_Garlic_Bread {
            get {
                return ResourceManager.GetString("SLCI_Garlic_Bread", resourceCulture);
            }
        }
        
        public static string SLCI_Garlic_Paste {
            get {
                return ResourceManager.GetString("SLCI_Garlic_Paste", resourceCulture);
            }
        }
        
        public static string SLCI_Garlic_Powder {
            get {
                return ResourceManager.GetString("SLCI_Garlic_Powder", resourceCulture);
            }
        }
        
        public static string SLCI_Garlic_Salt {
            get {
                return ResourceManager.GetString("SLCI_Garlic_Salt", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Gelatin, SLCI_Jello and SLCI_Jelly are three separate keys. Each has its own entry
        /// and its own getter, and none reads through another.
        /// </summary>
        public static string SLCI_Gelatin {
            get {
                return ResourceManager.GetString("SLCI_Gelatin", resourceCulture);
            }
        }
        
        public static string SLCI_Ghee {
            get {
                return ResourceManager.GetString("SLCI_Ghee", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Gin is a prefix of SLCI_Ginger, and SLCI_Ginger is a prefix of SLCI_Ginger_Ale and
        /// SLCI_Ginger_Beer. In character-code order the shorter key in each pair comes first,
        /// which gives the sequence here.
        /// </summary>
        public static string SLCI_Gin {
            get {
                return ResourceManager.GetString("SLCI_Gin", resourceCulture);
            }
        }
        
        public static string SLCI_Ginger {
            get {
                return ResourceManager.GetString("SLCI_Ginger", resourceCulture);
            }
        }
        
        public static string SLCI_Ginger_Ale {
            get {
                return ResourceManager.GetString("SLCI_Ginger_Ale", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Ginger_Ale" sorts before "Ginger_Beer" because, after the underscore, 'A' (0x41) is
        /// lower than 'B' (0x42).
        /// </summary>
        public static string SLCI_Ginger_Beer {
            get {
                return ResourceManager.GetString("SLCI_Ginger_Beer", resourceCulture);
            }
        }
        
        public static string SLCI_Glass_Cleaner {
            get {
                return ResourceManager.GetString("SLCI_Glass_Cleaner", resourceCulture);
            }
        }
        
        public static string SLCI_Glue {
            get {
                return ResourceManager.GetString("SLCI_Glue", resourceCulture);
            }
        }
        
        public static string SLCI_Gnocchi {
            get {
                return ResourceManager.GetString("SLCI_Gnocchi", resourceCulture);
            }
        }
        
        public static string SLCI_Goat_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Goat_Cheese", resourceCulture);
            }
        }
        
        public static string SLCI_Golden_Syrup {
            get {
                return ResourceManager.GetString("SLCI_Golden_Syrup", resourceCulture);
            }
        }
        
        public static string SLCI_Gorgonzola {
            get {
                return ResourceManager.GetString("SLCI_Gorgonzola", resourceCulture);
            }
        }
        
        public static string SLCI_Gouda {
            get {
                return ResourceManager.GetString("SLCI_Gouda", resourceCulture);
            }
        }
        
        public static string SLCI_Graham_Crackers {
            get {
                return ResourceManager.GetString("SLCI_Graham_Crackers", resourceCulture);
            }
        }
        
        public static string SLCI_Granola {
            get {
                return ResourceManager.GetString("SLCI_Granola", resourceCulture);
            }
        }
        
        public static string SLCI_Granola_Bars {
            get {
                return ResourceManager.GetString("SLCI_Granola_Bars", resourceCulture);
            }
        }
        
        public static string SLCI_Granulated_Sugar {
            get {
                return ResourceManager.GetString("SLCI_Granulated_Sugar", resourceCulture);
            }
        }
        
        public static string SLCI_Grape_Nuts {
            get {
                return ResourceManager.GetString("SLCI_Grape_Nuts", resourceCulture);
            }
        }
        
        /// <summary>
        /// The underscore is 0x5F and 'f' is 0x66, so SLCI_Grape_Tomatoes precedes SLCI_Grapefruit.
        /// A dictionary that ignores punctuation would place them the other way round, so new keys
        /// near here should be placed by character code.
        /// </summary>
        public static string SLCI_Grape_Tomatoes {
            get {
                return ResourceManager.GetString("SLCI_Grape_Tomatoes", resourceCulture);
            }
        }
        
        public static string SLCI_Grapefruit {
            get {
                return ResourceManager.GetString("SLCI_Grapefruit", resourceCulture);
            }
        }
        
        public static string SLCI_Grapefruit_Juice {
            get {
                return ResourceManager.GetString("SLCI_Grapefruit_Juice", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Grapefruit_Juice" comes before "Grapes" because, after the shared "Grape", 'f' (0x66)
        /// is compared with 's' (0x73).
        /// </summary>
        public static string SLCI_Grapes {
            get {
                return ResourceManager.GetString("SLCI_Grapes", resourceCulture);
            }
        }
        
        public static string SLCI_Gravy {
            get {
                return ResourceManager.GetString("SLCI_Gravy", resourceCulture);
            }
        }
        
        public static string SLCI_Greek_Yogurt {
            get {
                return ResourceManager.GetString("SLCI_Greek_Yogurt", resourceCulture);
            }
        }
        
        public static string SLCI_Green_Beans {
            get {
                return ResourceManager.GetString("SLCI_Green_Beans", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal uses the singular "Pepper", while SLCI_Green_Peppers below uses the
        /// plural. Both are distinct entries, and the spelling in each literal has to match its
        /// resource entry exactly.
        /// </summary>
        public static string SLCI_Green_Bell_Pepper {
            get {
                return ResourceManager.GetString("SLCI_Green_Bell_Pepper", resourceCulture);
            }
        }
        
        public static string SLCI_Green_Olives {
            get {
                return ResourceManager.GetString("SLCI_Green_Olives", resourceCulture);
            }
        }
        
        public static string SLCI_Green_Onions {
            get {
                return ResourceManager.GetString("SLCI_Green_Onions", resourceCulture);
            }
        }
        
        public static string SLCI_Green_Peppers {
            get {
                return ResourceManager.GetString("SLCI_Green_Peppers", resourceCulture);
            }
        }
        
        public static string SLCI_Green_Tea {
            get {
                return ResourceManager.GetString("SLCI_Green_Tea", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Green_Tea" precedes "Greens" because the underscore (0x5F) is lower than 's' (0x73) at
        /// the sixth character of the tail.
        /// </summary>
        public static string SLCI_Greens {
            get {
                return ResourceManager.GetString("SLCI_Greens", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Almonds {
            get {
                return ResourceManager.GetString("SLCI_Ground_Almonds", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Ground_Beef and SLCI_Mince further down are two keys with two getters. A caller
        /// picks one by property name, and each reads only its own entry.
        /// </summary>
        public static string SLCI_Ground_Beef {
            get {
                return ResourceManager.GetString("SLCI_Ground_Beef", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Chicken {
            get {
                return ResourceManager.GetString("SLCI_Ground_Chicken", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Cinnamon {
            get {
                return ResourceManager.GetString("SLCI_Ground_Cinnamon", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Cloves {
            get {
                return ResourceManager.GetString("SLCI_Ground_Cloves", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Coffee {
            get {
                return ResourceManager.GetString("SLCI_Ground_Coffee", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Coriander {
            get {
                return ResourceManager.GetString("SLCI_Ground_Coriander", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Cumin {
            get {
                return ResourceManager.GetString("SLCI_Ground_Cumin", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Ginger {
            get {
                return ResourceManager.GetString("SLCI_Ground_Ginger", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Pork {
            get {
                return ResourceManager.GetString("SLCI_Ground_Pork", resourceCulture);
            }
        }
        
        public static string SLCI_Ground_Turkey {
            get {
                return ResourceManager.GetString("SLCI_Ground_Turkey", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Ground_Turkey" comes before "Groundnut_Oil" because, after "Ground", the underscore
        /// (0x5F) is lower than 'n' (0x6E).
        /// </summary>
        public static string SLCI_Groundnut_Oil {
            get {
                return ResourceManager.GetString("SLCI_Groundnut_Oil", resourceCulture);
            }
        }
        
        public static string SLCI_Gruyere {
            get {
                return ResourceManager.GetString("SLCI_Gruyere", resourceCulture);
            }
        }
        
        public static string SLCI_Guacamole {
            get {
                return ResourceManager.GetString("SLCI_Guacamole", resourceCulture);
            }
        }
        
        public static string SLCI_Gum {
            get {
                return ResourceManager.GetString("SLCI_Gum", resourceCulture);
            }
        }
        
        public static string SLCI_Haddock {
            get {
                return ResourceManager.GetString("SLCI_Haddock", resourceCulture);
            }
        }
        
        public static string SLCI_Hair_Dye {
            get {
                return ResourceManager.GetString("SLCI_Hair_Dye", resourceCulture);
            }
        }
        
        public static string SLCI_Hair_Gel {
            get {
                return ResourceManager.GetString("SLCI_Hair_Gel", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Hair_Dye" and "Hair_Gel" come before "Hairspray" because the underscore (0x5F) after
        /// "Hair" is lower than 's' (0x73).
        /// </summary>
        public static string SLCI_Hairspray {
            get {
                return ResourceManager.GetString("SLCI_Hairspray", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal has a capital 'A' in "And". The key is matched as written, so the resource
        /// entry must use the same casing for this getter to find it.
        /// </summary>
        public static string SLCI_Half_And_Half {
            get {
                return ResourceManager.GetString("SLCI_Half_And_Half", resourceCulture);
            }
        }
        
        public static string SLCI_Halloumi {
            get {
                return ResourceManager.GetString("SLCI_Halloumi", resourceCulture);
            }
        }
        
        public static string SLCI_Ham {
            get {
                return ResourceManager.GetString("SLCI_Ham", resourceCulture);
            }
        }
        
        public static string SLCI_Hamburger_Buns {
            get {
                return ResourceManager.GetString("SLCI_Hamburger_Buns", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Hamburger_Buns" comes before "Hamburgers": after "Hamburger", the underscore (0x5F) is
        /// compared with 's' (0x73).
        /// </summary>
        public static string SLCI_Hamburgers {
            get {
                return ResourceManager.GetString("SLCI_Hamburgers", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Hand_Soap, SLCI_Hand_Wash, SLCI_Liquid_Soap and SLCI_Laundry_Soap are four
        /// independent keys. Each getter looks up only its own literal.
        /// </summary>
        public static string SLCI_Hand_Soap {
            get {
                return ResourceManager.GetString("SLCI_Hand_Soap", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Hand_Soap" precedes "Hand_Wash" because, after the second underscore, 'S' (0x53) is
        /// lower than 'W' (0x57).
        /// </summary>
        public static string SLCI_Hand_Wash {
            get {
                return ResourceManager.GetString("SLCI_Hand_Wash", resourceCulture);
            }
        }
        
        public static string SLCI_Hash_Browns {
            get {
                return ResourceManager.GetString("SLCI_Hash_Browns", resourceCulture);
            }
        }
        
        public static string SLCI_Hazelnuts {
            get {
                return ResourceManager.GetString("SLCI_Hazelnuts", resourceCulture);
            }
        }
        
        public static string SLCI_Heavy_Cream {
            get {
                return ResourceManager.GetString("SLCI_Heavy_Cream", resourceCulture);
            }
        }
        
        public static string SLCI_Hoisin_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Hoisin_Sauce", resourceCulture);
            }
        }
        
        public static string SLCI_Honey {
            get {
                return ResourceManager.GetString("SLCI_Honey", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as written, with three underscore-separated words after the
        /// prefix. The getter treats it like any other key.
        /// </summary>
        public static string SLCI_Honey_Nut_Cheerios {
            get {
                return ResourceManager.GetString("SLCI_Honey_Nut_Cheerios", resourceCulture);
            }
        }
        
        public static string SLCI_Horseradish {
            get {
                return ResourceManager.GetString("SLCI_Horseradish", resourceCulture);
            }
        }
        
        public static string SLCI_Hot_Chocolate {
            get {
                return ResourceManager.GetString("SLCI_Hot_Chocolate", resourceCulture);
            }
        }
        
        public static string SLCI_Hot_Dog_Buns {
            get {
                return ResourceManager.GetString("SLCI_Hot_Dog_Buns", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Hot_Dog_Buns" sorts before "Hot_Dogs" because, after "Hot_Dog", the underscore (0x5F)
        /// is lower than 's' (0x73).
        /// </summary>
        public static string SLCI_Hot_Dogs {
            get {
                return ResourceManager.GetString("SLCI_Hot_Dogs", resourceCulture);
            }
        }
        
        public static string SLCI_Ibuprofen {
            get {
                return ResourceManager.GetString("SLCI_Ibuprofen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four keys start with "Ice". Ordering them by the character after it gives: end of key
        /// first (SLCI_Ice), then '_' 0x5F (Ice_Cream), then 'b' 0x62 (Iceberg_Lettuce), then 'd'
        /// 0x64 (Iced_Tea).
        /// </summary>
        public static string SLCI_Ice {
            get {
                return ResourceManager.GetString("SLCI_Ice", resourceCulture);
            }
        }
        
        public static string SLCI_Ice_Cream {
            get {
                return ResourceManager.GetString("SLCI_Ice_Cream", resourceCulture);
            }
        }
        
        public static string SLCI_Iceberg_Lettuce {
            get {
                return ResourceManager.GetString("SLCI_Iceberg_Lettuce", resourceCulture);
            }
        }
        
        public static string SLCI_Iced_Tea {
            get {
                return ResourceManager.GetString("SLCI_Iced_Tea", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Iced_Tea" precedes "Icing" because the fourth characters are 'e' (0x65) and 'i' (0x69).
        /// SLCI_Icing is a prefix of SLCI_Icing_Sugar, so it comes first.
        /// </summary>
        public static string SLCI_Icing {
            get {
                return ResourceManager.GetString("SLCI_Icing", resourceCulture);
            }
        }
        
        public static string SLCI_Icing_Sugar {
            get {
                return ResourceManager.GetString("SLCI_Icing_Sugar", resourceCulture);
            }
        }
        
        public static string SLCI_Instant_Coffee {
            get {
                return ResourceManager.GetString("SLCI_Instant_Coffee", resourceCulture);
            }
        }
        
        public static string SLCI_Italian_Bread {
            get {
                return ResourceManager.GetString("SLCI_Italian_Bread", resourceCulture);
            }
        }
        
        public static string SLCI_Italian_Dressing {
            get {
                return ResourceManager.GetString("SLCI_Italian_Dressing", resourceCulture);
            }
        }
        
        public static string SLCI_Italian_Sausage {
            get {
                return ResourceManager.GetString("SLCI_Italian_Sausage", resourceCulture);
            }
        }
        
        public static string SLCI_Jalapeno {
            get {
                return ResourceManager.GetString("SLCI_Jalapeno", resourceCulture);
            }
        }
        
        public static string SLCI_Jam {
            get {
                return ResourceManager.GetString("SLCI_Jam", resourceCulture);
            }
        }
        
        public static string SLCI_Jasmine_Rice {
            get {
                return ResourceManager.GetString("SLCI_Jasmine_Rice", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Jello" and "Jelly" differ only in the last character, 'o' (0x6F) against 'y' (0x79).
        /// That places SLCI_Jello first, and each still reads its own entry.
        /// </summary>
        public static string SLCI_Jello {
            get {
                return ResourceManager.GetString("SLCI_Jello", resourceCulture);
            }
        }
        
        public static string SLCI_Jelly {
            get {
                return ResourceManager.GetString("SLCI_Jelly", resourceCulture);
            }
        }
        
        public static string SLCI_Juice {
            get {
                return ResourceManager.GetString("SLCI_Juice", resourceCulture);
            }
        }
        
        public static string SLCI_Kale {
            get {
                return ResourceManager.GetString("SLCI_Kale", resourceCulture);
            }
        }
        
        public static string SLCI_Ketchup {
            get {
                return ResourceManager.GetString("SLCI_Ketchup", resourceCulture);
            }
        }
        
        public static string SLCI_Kidney_Beans {
            get {
                return ResourceManager.GetString("SLCI_Kidney_Beans", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Kitchen_Paper and SLCI_Kitchen_Roll are separate keys. After "Kitchen_", 'P' (0x50)
        /// is lower than 'R' (0x52), which sets their order.
        /// </summary>
        public static string SLCI_Kitchen_Paper {
            get {
                return ResourceManager.GetString("SLCI_Kitchen_Paper", resourceCulture);
            }
        }
        
        public static string SLCI_Kitchen_Roll {
            get {
                return ResourceManager.GetString("SLCI_Kitchen_Roll", resourceCulture);
            }
        }
        
        public static string SLCI_Kiwi {
            get {
                return ResourceManager.GetString("SLCI_Kiwi", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as written. Like every getter here, this one does nothing but
        /// the lookup.
        /// </summary>
        public static string SLCI_Kleenex {
            get {
                return ResourceManager.GetString("SLCI_Kleenex", resourceCulture);
            }
        }
        
        public static string SLCI_Kosher_Salt {
            get {
                return ResourceManager.GetString("SLCI_Kosher_Salt", resourceCulture);
            }
        }
        
        public static string SLCI_Lamb {
            get {
                return ResourceManager.GetString("SLCI_Lamb", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Lamb, SLCI_Lamb_Chops and SLCI_Lamb_Mince are three keys, and the bare SLCI_Lamb
        /// sorts first as a prefix of the other two. SLCI_Lamb_Mince is unrelated to SLCI_Mince.
        /// </summary>
        public static string SLCI_Lamb_Chops {
            get {
                return ResourceManager.GetString("SLCI_Lamb_Chops", resourceCulture);
            }
        }
        
        public static string SLCI_Lamb_Mince {
            get {
                return ResourceManager.GetString("SLCI_Lamb_Mince", resourceCulture);
            }
        }
        
        public static string SLCI_Lard {
            get {
                return ResourceManager.GetString("SLCI_Lard", resourceCulture);
            }
        }
        
        public static string SLCI_Lasagna {
            get {
                return ResourceManager.GetString("SLCI_Lasagna", resourceCulture);
            }
        }
        
        public static string SLCI_Laundry_Detergent {
            get {
                return ResourceManager.GetString("SLCI_Laundry_Detergent", resourceCulture);
            }
        }
        
        public static string SLCI_Laundry_Soap {
            get {
                return ResourceManager.GetString("SLCI_Laundry_Soap", resourceCulture);
            }
        }
        
        public static string SLCI_Leeks {
            get {
                return ResourceManager.GetString("SLCI_Leeks", resourceCulture);
            }
        }
        
        public static string SLCI_Lemon_Juice {
            get {
                return ResourceManager.GetString("SLCI_Lemon_Juice", resourceCulture);
            }
        }
        
        /// <summary>
        /// After "Lemon", the next characters decide the order of this run: '_' 0x5F (Lemon_Juice),
        /// 'a' 0x61 (Lemonade), 'g' 0x67 (Lemongrass), 's' 0x73 (Lemons).
        /// </summary>
        public static string SLCI_Lemonade {
            get {
                return ResourceManager.GetString("SLCI_Lemonade", resourceCulture);
            }
        }
        
        public static string SLCI_Lemongrass {
            get {
                return ResourceManager.GetString("SLCI_Lemongrass", resourceCulture);
            }
        }
        
        public static string SLCI_Lemons {
            get {
                return ResourceManager.GetString("SLCI_Lemons", resourceCulture);
            }
        }
        
        public static string SLCI_Lentils {
            get {
                return ResourceManager.GetString("SLCI_Lentils", resourceCulture);
            }
        }
        
        public static string SLCI_Lettuce {
            get {
                return ResourceManager.GetString("SLCI_Lettuce", resourceCulture);
            }
        }
        
        public static string SLCI_Light_Brown_Sugar {
            get {
                return ResourceManager.GetString("SLCI_Light_Brown_Sugar", resourceCulture);
            }
        }
        
        public static string SLCI_Light_Bulbs {
            get {
                return ResourceManager.GetString("SLCI_Light_Bulbs", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Light_Brown_Sugar" and "Light_Bulbs" come before "Lighters" because, after "Light", the
        /// underscore (0x5F) is lower than 'e' (0x65). Between the first two, 'r' (0x72) is lower
        /// than 'u' (0x75).
        /// </summary>
        public static string SLCI_Lighters {
            get {
                return ResourceManager.GetString("SLCI_Lighters", resourceCulture);
            }
        }
        
        public static string SLCI_Lime_Juice {
            get {
                return ResourceManager.GetString("SLCI_Lime_Juice", resourceCulture);
            }
        }
        
        public static string SLCI_Limes {
            get {
                return ResourceManager.GetString("SLCI_Limes", resourceCulture);
            }
        }
        
        public static string SLCI_Linguine {
            get {
                return ResourceManager.GetString("SLCI_Linguine", resourceCulture);
            }
        }
        
        public static string SLCI_Liquid_Soap {
            get {
                return ResourceManager.GetString("SLCI_Liquid_Soap", resourceCulture);
            }
        }
        
        public static string SLCI_Lobster {
            get {
                return ResourceManager.GetString("SLCI_Lobster", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has four words after the prefix. The whole literal is still one lookup key,
        /// matched as a single string.
        /// </summary>
        public static string SLCI_Low_Calorie_Cooking_Spray {
            get {
                return ResourceManager.GetString("SLCI_Low_Calorie_Cooking_Spray", resourceCulture);
            }
        }
        
        public static string SLCI_Lunch_Meat {
            get {
                return ResourceManager.GetString("SLCI_Lunch_Meat", resourceCulture);
            }
        }
        
        public static string SLCI_Macaroni {
            get {
                return ResourceManager.GetString("SLCI_Macaroni", resourceCulture);
            }
        }
        
        public static string SLCI_Mandarins {
            get {
                return ResourceManager.GetString("SLCI_Mandarins", resourceCulture);
            }
        }
        
        public static string SLCI_Mange_Tout {
            get {
                return ResourceManager.GetString("SLCI_Mange_Tout", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Mange_Tout" comes before "Mango" because, after "Mang", 'e' (0x65) is lower than 'o'
        /// (0x6F). SLCI_Mango is then a prefix of SLCI_Mango_Chutney.
        /// </summary>
        public static string SLCI_Mango {
            get {
                return ResourceManager.GetString("SLCI_Mango", resourceCulture);
            }
        }
        
        public static string SLCI_Mango_Chutney {
            get {
                return ResourceManager.GetString("SLCI_Mango_Chutney", resourceCulture);
            }
        }
        
        public static string SLCI_Maple_Syrup {
            get {
                return ResourceManager.GetString("SLCI_Maple_Syrup", resourceCulture);
            }
        }
        
        public static string SLCI_Margarine {
            get {
                return ResourceManager.GetString("SLCI_Margarine", resourceCulture);
            }
        }
        
        public static string SLCI_Marinara_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Marinara_Sauce", resourceCulture);
            }
        }
        
        public static string SLCI_Marjoram {
            get {
                return ResourceManager.GetString("SLCI_Marjoram", resourceCulture);
            }
        }
        
        public static string SLCI_Marshmallows {
            get {
                return ResourceManager.GetString("SLCI_Marshmallows", resourceCulture);
            }
        }
        
        public static string SLCI_Mascara {
            get {
                return ResourceManager.GetString("SLCI_Mascara", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Mascara" precedes "Mascarpone" because, after "Mascar", 'a' (0x61) is compared with 'p'
        /// (0x70).
        /// </summary>
        public static string SLCI_Mascarpone {
            get {
                return ResourceManager.GetString("SLCI_Mascarpone", resourceCulture);
            }
        }
        
        public static string SLCI_Matches {
            get {
                return ResourceManager.GetString("SLCI_Matches", resourceCulture);
            }
        }
        
        public static string SLCI_Mayonnaise {
            get {
                return ResourceManager.GetString("SLCI_Mayonnaise", resourceCulture);
            }
        }
        
        public static string SLCI_Meatballs {
            get {
                return ResourceManager.GetString("SLCI_Meatballs", resourceCulture);
            }
        }
        
        public static string SLCI_Meatloaf {
            get {
                return ResourceManager.GetString("SLCI_Meatloaf", resourceCulture);
            }
        }
        
        public static string SLCI_Melon {
            get {
                return ResourceManager.GetString("SLCI_Melon", resourceCulture);
            }
        }
        
        public static string SLCI_Milk {
            get {
                // resourceCulture is read each time this getter runs. If it is reassigned between
                // two reads of SLCI_Milk, the two results are looked up under different cultures.
                return ResourceManager.GetString("SLCI_Milk", resourceCulture);
            }
        }
        
        public static string SLCI_Mince {
            get {
                return ResourceManager.GetString("SLCI_Mince", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Mince is a prefix of SLCI_Minced_Garlic, so it sorts first. "Minced" comes before
        /// "Mineral" because 'c' (0x63) is lower than 'e' (0x65), and "Mineral" before "Mint"
        /// because 'e' is lower than 't' (0x74).
        /// </summary>
        public static string SLCI_Minced_Garlic {
            get {
                return ResourceManager.GetString("SLCI_Minced_Garlic", resourceCulture);
            }
        }
        
        public static string SLCI_Mineral_Water {
            get {
                return ResourceManager.GetString("SLCI_Mineral_Water", resourceCulture);
            }
        }
        
        public static string SLCI_Mint {
            get {
                return ResourceManager.GetString("SLCI_Mint", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Mint, SLCI_Mint_Leaves and SLCI_Mint_Sauce are three keys. The bare key sorts
        /// first, and 'L' (0x4C) comes before 'S' (0x53) for the other two.
        /// </summary>
        public static string SLCI_Mint_Leaves {
            get {
                return ResourceManager.GetString("SLCI_Mint_Leaves", resourceCulture);
            }
        }
        
        public static string SLCI_Mint_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Mint_Sauce", resourceCulture);
            }
        }
        
        public static string SLCI_Mirin {
            get {
                return ResourceManager.GetString("SLCI_Mirin", resourceCulture);
            }
        }
        
        public static string SLCI_Mixed_Herbs {
            get {
                return ResourceManager.GetString("SLCI_Mixed_Herbs", resourceCulture);
            }
        }
        
        public static string SLCI_Mixed_Nuts {
            get {
                return ResourceManager.GetString("SLCI_Mixed_Nuts", resourceCulture);
            }
        }
        
        public static string SLCI_Mixed_Salad {
            get {
                return ResourceManager.GetString("SLCI_Mixed_Salad", resourceCulture);
            }
        }
        
        public static string SLCI_Moisturizer {
            get {
                return ResourceManager.GetString("SLCI_Moisturizer", resourceCulture);
            }
        }
        
        public static string SLCI_Molasses {
            get {
                return ResourceManager.GetString("SLCI_Molasses", resourceCulture);
            }
        }
        
        public static string SLCI_Mouthwash {
            get {
                return ResourceManager.GetString("SLCI_Mouthwash", resourceCulture);
            }
        }
        
        public static string SLCI_Mozzarella {
            get {
                return ResourceManager.GetString("SLCI_Mozzarella", resourceCulture);
            }
        }
        
        public static string SLCI_Muesli {
            get {
                return ResourceManager.GetString("SLCI_Muesli", resourceCulture);
            }
        }
        
        public static string SLCI_Muffins {
            get {
                return ResourceManager.GetString("SLCI_Muffins", resourceCulture);
            }
        }
        
        public static string SLCI_Munster_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Munster_Cheese", resourceCulture);
            }
        }
        
        public static string SLCI_Mushroom_Soup {
            get {
                return ResourceManager.GetString("SLCI_Mushroom_Soup", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Mushroom_Soup" precedes "Mushrooms" because the underscore (0x5F) is lower than 's'
        /// (0x73). Both sort before "Mussels" because 'h' (0x68) is lower than 's' at the fourth
        /// character.
        /// </summary>
        public static string SLCI_Mushrooms {
            get {
                return ResourceManager.GetString("SLCI_Mushrooms", resourceCulture);
            }
        }
        
        public static string SLCI_Mussels {
            get {
                return ResourceManager.GetString("SLCI_Mussels", resourceCulture);
            }
        }
        
        public static string SLCI_Mustard {
            get {
                return ResourceManager.GetString("SLCI_Mustard", resourceCulture);
            }
        }
        
        public static string SLCI_Mustard_Seeds {
            get {
                return ResourceManager.GetString("SLCI_Mustard_Seeds", resourceCulture);
            }
        }
        
        public static string SLCI_Naan {
            get {
                return ResourceManager.GetString("SLCI_Naan", resourceCulture);
            }
        }
        
        public static string SLCI_Nacho_Chips {
            get {
                return ResourceManager.GetString("SLCI_Nacho_Chips", resourceCulture);
            }
        }
        
        public static string SLCI_Nachos {
            get {
                return ResourceManager.GetString("SLCI_Nachos", resourceCulture);
            }
        }
        
        public static string SLCI_Nail_Polish_Remover {
            get {
                return ResourceManager.GetString("SLCI_Nail_Polish_Remover", resourceCulture);
            }
        }
        
        public static string SLCI_Napkins {
            get {
                return ResourceManager.GetString("SLCI_Napkins", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Napkins" precedes "Nappies" because, after "Nap", 'k' (0x6B) is lower than 'p' (0x70).
        /// The two are separate entries.
        /// </summary>
        public static string SLCI_Nappies {
            get {
                return ResourceManager.GetString("SLCI_Nappies", resourceCulture);
            }
        }
        
        public static string SLCI_Nectarines {
            get {
                return ResourceManager.GetString("SLCI_Nectarines", resourceCulture);
            }
        }
        
        public static string SLCI_New_Potatoes {
            get {
                return ResourceManager.GetString("SLCI_New_Potatoes", resourceCulture);
            }
        }
        
        public static string SLCI_Noodles {
            get {
                return ResourceManager.GetString("SLCI_Noodles", resourceCulture);
            }
        }
        
        public static string SLCI_Nutmeg {
            get {
                return ResourceManager.GetString("SLCI_Nutmeg", resourceCulture);
            }
        }
        
        public static string SLCI_Nuts {
            get {
                return ResourceManager.GetString("SLCI_Nuts", resourceCulture);
            }
        }
        
        public static string SLCI_Oatmeal {
            get {
                return ResourceManager.GetString("SLCI_Oatmeal", resourceCulture);
            }
        }
        
        public static string SLCI_Oats {
            get {
                return ResourceManager.GetString("SLCI_Oats", resourceCulture);
            }
        }
        
        public static string SLCI_Oil {
            get {
                return ResourceManager.GetString("SLCI_Oil", resourceCulture);
            }
        }
        
        public static string SLCI_Okra {
            get {
                return ResourceManager.GetString("SLCI_Okra", resourceCulture);
            }
        }
        
        public static string SLCI_Olive_Oil {
            get {
                return ResourceManager.GetString("SLCI_Olive_Oil", resourceCulture);
            }
        }
        
        /// <summary>
        /// SLCI_Olive_Oil is a prefix of SLCI_Olive_Oil_Spray. Both sort before SLCI_Olives because
        /// the underscore after "Olive" (0x5F) is lower than 's' (0x73).
        /// </summary>
        public static string SLCI_Olive_Oil_Spray {
            get {
                return ResourceManager.GetString("SLCI_Olive_Oil_Spray", resourceCulture);
            }
        }
        
        public static string SLCI_Olives {
            get {
                return ResourceManager.GetString("SLCI_Olives", resourceCulture);
            }
        }
        
        public static string SLCI_Onion_Powder {
            get {
                return ResourceManager.GetString("SLCI_Onion_Powder", resourceCulture);
            }
        }
        
        public static string SLCI_Onion_Soup {
            get {
                return ResourceManager.GetString("SLCI_Onion_Soup", resourceCulture);
            }
        }
        
        public static string SLCI_Onions {
            get {
                return ResourceManager.GetString("SLCI_Onions", resourceCulture);
            }
        }
        
        public static string SLCI_Orange_Juice {
            get {
                return ResourceManager.GetString("SLCI_Orange_Juice", resourceCulture);
            }
        }
        
        public static string SLCI_Oranges {
            get {
                return ResourceManager.GetString("SLCI_Oranges", resourceCulture);
            }
        }
        
        /// <summary>
        /// After "Or", 'a' (0x61) puts Oranges first. After "Ore", 'g' (0x67) puts Oregano before
        /// Oreos ('o', 0x6F).
        /// </summary>
        public static string SLCI_Oregano {
            get {
                return ResourceManager.GetString("SLCI_Oregano", resourceCulture);
            }
        }
        
        public static string SLCI_Oreos {
            get {
                return ResourceManager.GetString("SLCI_Oreos", resourceCulture);
            }
        }
        
        public static string SLCI_Oven_Cleaner {
            get {
                return ResourceManager.GetString("SLCI_Oven_Cleaner", resourceCulture);
            }
        }
        
        public static string SLCI_Oyster_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Oyster_Sauce", resourceCulture);
            }
        }
        
        public static string SLCI_Oysters {
            get {
                return ResourceManager.GetString("SLCI_Oysters", resourceCulture);
            }
        }
        
        public static string SLCI_Pads {
            get {
                return ResourceManager.GetString("SLCI_Pads", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last member of the run. "Pads" precedes "Pak_Choi" because the third
        /// characters are 'd' (0x64) and 'k' (0x6B). A key sorting after "SLCI_Pak_Choi" falls
        /// outside this block's range.
        /// </summary>
        public static string SLCI_Pak_Choi {
            get {
                return ResourceManager.GetString("SLCI_Pak_Choi", resourceCulture);
            }
        }
    }
}
