namespace Localization.Core {
    using System;
    
    
    /// <summary>
    ///   Strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources {

        /// <summary>
        ///   Looks up a localized string similar to Pancake mix.
        /// </summary>
        public static string SLCI_Pancake_Mix {
            get {
                return ResourceManager.GetString("SLCI_Pancake_Mix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pancake syrup.
        /// </summary>
        public static string SLCI_Pancake_Syrup {
            get {
                return ResourceManager.GetString("SLCI_Pancake_Syrup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pancetta.
        /// </summary>
        public static string SLCI_Pancetta {
            get {
                return ResourceManager.GetString("SLCI_Pancetta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panini.
        /// </summary>
        public static string SLCI_Paninis {
            get {
                return ResourceManager.GetString("SLCI_Paninis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panko.
        /// </summary>
        public static string SLCI_Panko {
            get {
                return ResourceManager.GetString("SLCI_Panko", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panty liners.
        /// </summary>
        public static string SLCI_Panty_Liners {
            get {
                return ResourceManager.GetString("SLCI_Panty_Liners", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paper plates.
        /// </summary>
        public static string SLCI_Paper_Plates {
            get {
                return ResourceManager.GetString("SLCI_Paper_Plates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paper towels.
        /// </summary>
        public static string SLCI_Paper_Towels {
            get {
                return ResourceManager.GetString("SLCI_Paper_Towels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paprika.
        /// </summary>
        public static string SLCI_Paprika {
            get {
                return ResourceManager.GetString("SLCI_Paprika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paracetamol.
        /// </summary>
        public static string SLCI_Paracetamol {
            get {
                return ResourceManager.GetString("SLCI_Paracetamol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parchment paper.
        /// </summary>
        public static string SLCI_Parchment_Paper {
            get {
                return ResourceManager.GetString("SLCI_Parchment_Paper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parmesan cheese.
        /// </summary>
        public static string SLCI_Parmesan_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Parmesan_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parsley.
        /// </summary>
        public static string SLCI_Parsley {
            get {
                return ResourceManager.GetString("SLCI_Parsley", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parsnips.
        /// </summary>
        public static string SLCI_Parsnips {
            get {
                return ResourceManager.GetString("SLCI_Parsnips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passata.
        /// </summary>
        public static string SLCI_Passata {
            get {
                return ResourceManager.GetString("SLCI_Passata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pasta.
        /// </summary>
        public static string SLCI_Pasta {
            get {
                return ResourceManager.GetString("SLCI_Pasta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pasta sauce.
        /// </summary>
        public static string SLCI_Pasta_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Pasta_Sauce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pastrami.
        /// </summary>
        public static string SLCI_Pastrami {
            get {
                return ResourceManager.GetString("SLCI_Pastrami", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pastry.
        /// </summary>
        public static string SLCI_Pastry {
            get {
                return ResourceManager.GetString("SLCI_Pastry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paté.
        /// </summary>
        public static string SLCI_Pate {
            get {
                return ResourceManager.GetString("SLCI_Pate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peaches.
        /// </summary>
        public static string SLCI_Peaches {
            get {
                return ResourceManager.GetString("SLCI_Peaches", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peanut butter.
        /// </summary>
        public static string SLCI_Peanut_Butter {
            get {
                return ResourceManager.GetString("SLCI_Peanut_Butter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peanut oil.
        /// </summary>
        public static string SLCI_Peanut_Oil {
            get {
                return ResourceManager.GetString("SLCI_Peanut_Oil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peanuts.
        /// </summary>
        public static string SLCI_Peanuts {
            get {
                return ResourceManager.GetString("SLCI_Peanuts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pears.
        /// </summary>
        public static string SLCI_Pears {
            get {
                return ResourceManager.GetString("SLCI_Pears", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peas.
        /// </summary>
        public static string SLCI_Peas {
            get {
                return ResourceManager.GetString("SLCI_Peas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pecans.
        /// </summary>
        public static string SLCI_Pecans {
            get {
                return ResourceManager.GetString("SLCI_Pecans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Penne.
        /// </summary>
        public static string SLCI_Penne {
            get {
                return ResourceManager.GetString("SLCI_Penne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pepper.
        /// </summary>
        public static string SLCI_Pepper {
            get {
                return ResourceManager.GetString("SLCI_Pepper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pepper jack cheese.
        /// </summary>
        public static string SLCI_Pepper_Jack_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Pepper_Jack_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peppercorns.
        /// </summary>
        public static string SLCI_Peppercorns {
            get {
                return ResourceManager.GetString("SLCI_Peppercorns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peppermint tea.
        /// </summary>
        public static string SLCI_Peppermint_Tea {
            get {
                return ResourceManager.GetString("SLCI_Peppermint_Tea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pepperoni.
        /// </summary>
        public static string SLCI_Pepperoni {
            get {
                return ResourceManager.GetString("SLCI_Pepperoni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peppers.
        /// </summary>
        public static string SLCI_Peppers {
            get {
                return ResourceManager.GetString("SLCI_Peppers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pepsi.
        /// </summary>
        public static string SLCI_Pepsi {
            get {
                return ResourceManager.GetString("SLCI_Pepsi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pesto.
        /// </summary>
        public static string SLCI_Pesto {
            get {
                return ResourceManager.GetString("SLCI_Pesto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Picante sauce.
        /// </summary>
        public static string SLCI_Picante_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Picante_Sauce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pickles.
        /// </summary>
        public static string SLCI_Pickles {
            get {
                return ResourceManager.GetString("SLCI_Pickles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pine nuts.
        /// </summary>
        public static string SLCI_Pine_Nuts {
            get {
                return ResourceManager.GetString("SLCI_Pine_Nuts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pineapple.
        /// </summary>
        public static string SLCI_Pineapple {
            get {
                return ResourceManager.GetString("SLCI_Pineapple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pineapple chunks.
        /// </summary>
        public static string SLCI_Pineapple_Chunks {
            get {
                return ResourceManager.GetString("SLCI_Pineapple_Chunks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pineapple juice.
        /// </summary>
        public static string SLCI_Pineapple_Juice {
            get {
                return ResourceManager.GetString("SLCI_Pineapple_Juice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pinto beans.
        /// </summary>
        public static string SLCI_Pinto_Beans {
            get {
                return ResourceManager.GetString("SLCI_Pinto_Beans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pistachios.
        /// </summary>
        public static string SLCI_Pistachios {
            get {
                return ResourceManager.GetString("SLCI_Pistachios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pita bread.
        /// </summary>
        public static string SLCI_Pita_Bread {
            get {
                return ResourceManager.GetString("SLCI_Pita_Bread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pizza.
        /// </summary>
        public static string SLCI_Pizza {
            get {
                return ResourceManager.GetString("SLCI_Pizza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pizza sauce.
        /// </summary>
        public static string SLCI_Pizza_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Pizza_Sauce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pizza toppings.
        /// </summary>
        public static string SLCI_Pizza_Toppings {
            get {
                return ResourceManager.GetString("SLCI_Pizza_Toppings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plain flour.
        /// </summary>
        public static string SLCI_Plain_Flour {
            get {
                return ResourceManager.GetString("SLCI_Plain_Flour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plantains.
        /// </summary>
        public static string SLCI_Plantains {
            get {
                return ResourceManager.GetString("SLCI_Plantains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plastic wrap.
        /// </summary>
        public static string SLCI_Plastic_Wrap {
            get {
                return ResourceManager.GetString("SLCI_Plastic_Wrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pledge.
        /// </summary>
        public static string SLCI_Pledge {
            get {
                return ResourceManager.GetString("SLCI_Pledge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plums.
        /// </summary>
        public static string SLCI_Plums {
            get {
                return ResourceManager.GetString("SLCI_Plums", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Polenta.
        /// </summary>
        public static string SLCI_Polenta {
            get {
                return ResourceManager.GetString("SLCI_Polenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pomegranate.
        /// </summary>
        public static string SLCI_Pomegranate {
            get {
                return ResourceManager.GetString("SLCI_Pomegranate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pop tarts.
        /// </summary>
        public static string SLCI_Pop_Tarts {
            get {
                return ResourceManager.GetString("SLCI_Pop_Tarts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popcorn.
        /// </summary>
        public static string SLCI_Popcorn {
            get {
                return ResourceManager.GetString("SLCI_Popcorn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Poppy seeds.
        /// </summary>
        public static string SLCI_Poppy_Seeds {
            get {
                return ResourceManager.GetString("SLCI_Poppy_Seeds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popsicles.
        /// </summary>
        public static string SLCI_Popsicles {
            get {
                return ResourceManager.GetString("SLCI_Popsicles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork.
        /// </summary>
        public static string SLCI_Pork {
            get {
                return ResourceManager.GetString("SLCI_Pork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork belly.
        /// </summary>
        public static string SLCI_Pork_Belly {
            get {
                return ResourceManager.GetString("SLCI_Pork_Belly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork chops.
        /// </summary>
        public static string SLCI_Pork_Chops {
            get {
                return ResourceManager.GetString("SLCI_Pork_Chops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork fillet.
        /// </summary>
        public static string SLCI_Pork_Fillet {
            get {
                return ResourceManager.GetString("SLCI_Pork_Fillet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork loin.
        /// </summary>
        public static string SLCI_Pork_Loin {
            get {
                return ResourceManager.GetString("SLCI_Pork_Loin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork mince.
        /// </summary>
        public static string SLCI_Pork_Mince {
            get {
                return ResourceManager.GetString("SLCI_Pork_Mince", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork ribs.
        /// </summary>
        public static string SLCI_Pork_Ribs {
            get {
                return ResourceManager.GetString("SLCI_Pork_Ribs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork roast.
        /// </summary>
        public static string SLCI_Pork_Roast {
            get {
                return ResourceManager.GetString("SLCI_Pork_Roast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork shoulder.
        /// </summary>
        public static string SLCI_Pork_Shoulder {
            get {
                return ResourceManager.GetString("SLCI_Pork_Shoulder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pork tenderloin.
        /// </summary>
        public static string SLCI_Pork_Tenderloin {
            get {
                return ResourceManager.GetString("SLCI_Pork_Tenderloin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Porridge.
        /// </summary>
        public static string SLCI_Porridge {
            get {
                return ResourceManager.GetString("SLCI_Porridge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pot roast.
        /// </summary>
        public static string SLCI_Pot_Roast {
            get {
                return ResourceManager.GetString("SLCI_Pot_Roast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Potato chips.
        /// </summary>
        public static string SLCI_Potato_Chips {
            get {
                return ResourceManager.GetString("SLCI_Potato_Chips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Potato salad.
        /// </summary>
        public static string SLCI_Potato_Salad {
            get {
                return ResourceManager.GetString("SLCI_Potato_Salad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Potatoes.
        /// </summary>
        public static string SLCI_Potatoes {
            get {
                return ResourceManager.GetString("SLCI_Potatoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powdered milk.
        /// </summary>
        public static string SLCI_Powdered_Milk {
            get {
                return ResourceManager.GetString("SLCI_Powdered_Milk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powdered sugar.
        /// </summary>
        public static string SLCI_Powdered_Sugar {
            get {
                return ResourceManager.GetString("SLCI_Powdered_Sugar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prawns.
        /// </summary>
        public static string SLCI_Prawns {
            get {
                return ResourceManager.GetString("SLCI_Prawns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pretzels.
        /// </summary>
        public static string SLCI_Pretzels {
            get {
                return ResourceManager.GetString("SLCI_Pretzels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pringles.
        /// </summary>
        public static string SLCI_Pringles {
            get {
                return ResourceManager.GetString("SLCI_Pringles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prosciutto.
        /// </summary>
        public static string SLCI_Prosciutto {
            get {
                return ResourceManager.GetString("SLCI_Prosciutto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prosecco.
        /// </summary>
        public static string SLCI_Prosecco {
            get {
                return ResourceManager.GetString("SLCI_Prosecco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provolone cheese.
        /// </summary>
        public static string SLCI_Provolone_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Provolone_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Puff pastry.
        /// </summary>
        public static string SLCI_Puff_Pastry {
            get {
                return ResourceManager.GetString("SLCI_Puff_Pastry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pumpkin.
        /// </summary>
        public static string SLCI_Pumpkin {
            get {
                return ResourceManager.GetString("SLCI_Pumpkin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pumpkin seeds.
        /// </summary>
        public static string SLCI_Pumpkin_Seeds {
            get {
                return ResourceManager.GetString("SLCI_Pumpkin_Seeds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q-tips.
        /// </summary>
        public static string SLCI_Q_Tips {
            get {
                return ResourceManager.GetString("SLCI_Q_Tips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quinoa.
        /// </summary>
        public static string SLCI_Quinoa {
            get {
                return ResourceManager.GetString("SLCI_Quinoa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radishes.
        /// </summary>
        public static string SLCI_Radishes {
            get {
                return ResourceManager.GetString("SLCI_Radishes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raisin bran.
        /// </summary>
        public static string SLCI_Raisin_Bran {
            get {
                return ResourceManager.GetString("SLCI_Raisin_Bran", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raisins.
        /// </summary>
        public static string SLCI_Raisins {
            get {
                return ResourceManager.GetString("SLCI_Raisins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ramen noodles.
        /// </summary>
        public static string SLCI_Ramen_Noodles {
            get {
                return ResourceManager.GetString("SLCI_Ramen_Noodles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranch dressing.
        /// </summary>
        public static string SLCI_Ranch_Dressing {
            get {
                return ResourceManager.GetString("SLCI_Ranch_Dressing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raspberries.
        /// </summary>
        public static string SLCI_Raspberries {
            get {
                return ResourceManager.GetString("SLCI_Raspberries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raspberry jam.
        /// </summary>
        public static string SLCI_Raspberry_Jam {
            get {
                return ResourceManager.GetString("SLCI_Raspberry_Jam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ravioli.
        /// </summary>
        public static string SLCI_Ravioli {
            get {
                return ResourceManager.GetString("SLCI_Ravioli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Raw sugar.
        /// </summary>
        public static string SLCI_Raw_Sugar {
            get {
                return ResourceManager.GetString("SLCI_Raw_Sugar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Razor blades.
        /// </summary>
        public static string SLCI_Razor_Blades {
            get {
                return ResourceManager.GetString("SLCI_Razor_Blades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Razors.
        /// </summary>
        public static string SLCI_Razors {
            get {
                return ResourceManager.GetString("SLCI_Razors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red bell peppers.
        /// </summary>
        public static string SLCI_Red_Bell_Peppers {
            get {
                return ResourceManager.GetString("SLCI_Red_Bell_Peppers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red cabbage.
        /// </summary>
        public static string SLCI_Red_Cabbage {
            get {
                return ResourceManager.GetString("SLCI_Red_Cabbage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red capsicums.
        /// </summary>
        public static string SLCI_Red_Capsicums {
            get {
                return ResourceManager.GetString("SLCI_Red_Capsicums", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red chilli.
        /// </summary>
        public static string SLCI_Red_Chilli {
            get {
                return ResourceManager.GetString("SLCI_Red_Chilli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red curry paste.
        /// </summary>
        public static string SLCI_Red_Curry_Paste {
            get {
                return ResourceManager.GetString("SLCI_Red_Curry_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red grapes.
        /// </summary>
        public static string SLCI_Red_Grapes {
            get {
                return ResourceManager.GetString("SLCI_Red_Grapes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red onions.
        /// </summary>
        public static string SLCI_Red_Onions {
            get {
                return ResourceManager.GetString("SLCI_Red_Onions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red pepper flakes.
        /// </summary>
        public static string SLCI_Red_Pepper_Flakes {
            get {
                return ResourceManager.GetString("SLCI_Red_Pepper_Flakes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red peppers.
        /// </summary>
        public static string SLCI_Red_Peppers {
            get {
                return ResourceManager.GetString("SLCI_Red_Peppers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red potatoes.
        /// </summary>
        public static string SLCI_Red_Potatoes {
            get {
                return ResourceManager.GetString("SLCI_Red_Potatoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red wine.
        /// </summary>
        public static string SLCI_Red_Wine {
            get {
                return ResourceManager.GetString("SLCI_Red_Wine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red wine vinegar.
        /// </summary>
        public static string SLCI_Red_Wine_Vinegar {
            get {
                return ResourceManager.GetString("SLCI_Red_Wine_Vinegar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refried beans.
        /// </summary>
        public static string SLCI_Refried_Beans {
            get {
                return ResourceManager.GetString("SLCI_Refried_Beans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relish.
        /// </summary>
        public static string SLCI_Relish {
            get {
                return ResourceManager.GetString("SLCI_Relish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rib-eye steak.
        /// </summary>
        public static string SLCI_Rib_Eye_Steak {
            get {
                return ResourceManager.GetString("SLCI_Rib_Eye_Steak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ribs.
        /// </summary>
        public static string SLCI_Ribs {
            get {
                return ResourceManager.GetString("SLCI_Ribs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice.
        /// </summary>
        public static string SLCI_Rice {
            get {
                return ResourceManager.GetString("SLCI_Rice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice cakes.
        /// </summary>
        public static string SLCI_Rice_Cakes {
            get {
                return ResourceManager.GetString("SLCI_Rice_Cakes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice flour.
        /// </summary>
        public static string SLCI_Rice_Flour {
            get {
                return ResourceManager.GetString("SLCI_Rice_Flour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice noodles.
        /// </summary>
        public static string SLCI_Rice_Noodles {
            get {
                return ResourceManager.GetString("SLCI_Rice_Noodles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice pilaf.
        /// </summary>
        public static string SLCI_Rice_Pilaf {
            get {
                return ResourceManager.GetString("SLCI_Rice_Pilaf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice vinegar.
        /// </summary>
        public static string SLCI_Rice_Vinegar {
            get {
                return ResourceManager.GetString("SLCI_Rice_Vinegar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice wine.
        /// </summary>
        public static string SLCI_Rice_Wine {
            get {
                return ResourceManager.GetString("SLCI_Rice_Wine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rice wine vinegar.
        /// </summary>
        public static string SLCI_Rice_Wine_Vinegar {
            get {
                return ResourceManager.GetString("SLCI_Rice_Wine_Vinegar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ricotta.
        /// </summary>
        public static string SLCI_Ricotta {
            get {
                return ResourceManager.GetString("SLCI_Ricotta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Risotto rice.
        /// </summary>
        public static string SLCI_Risotto_Rice {
            get {
                return ResourceManager.GetString("SLCI_Risotto_Rice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ritz crackers.
        /// </summary>
        public static string SLCI_Ritz_Crackers {
            get {
                return ResourceManager.GetString("SLCI_Ritz_Crackers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rock salt.
        /// </summary>
        public static string SLCI_Rock_Salt {
            get {
                return ResourceManager.GetString("SLCI_Rock_Salt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rocket.
        /// </summary>
        public static string SLCI_Rocket {
            get {
                return ResourceManager.GetString("SLCI_Rocket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rolled oats.
        /// </summary>
        public static string SLCI_Rolled_Oats {
            get {
                return ResourceManager.GetString("SLCI_Rolled_Oats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rolls.
        /// </summary>
        public static string SLCI_Rolls {
            get {
                return ResourceManager.GetString("SLCI_Rolls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Romaine lettuce.
        /// </summary>
        public static string SLCI_Romaine_Lettuce {
            get {
                return ResourceManager.GetString("SLCI_Romaine_Lettuce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Romano cheese.
        /// </summary>
        public static string SLCI_Romano_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Romano_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Root beer.
        /// </summary>
        public static string SLCI_Root_Beer {
            get {
                return ResourceManager.GetString("SLCI_Root_Beer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rosemary.
        /// </summary>
        public static string SLCI_Rosemary {
            get {
                return ResourceManager.GetString("SLCI_Rosemary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rubber Gloves.
        /// </summary>
        public static string SLCI_Rubber_Gloves {
            get {
                return ResourceManager.GetString("SLCI_Rubber_Gloves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rum.
        /// </summary>
        public static string SLCI_Rum {
            get {
                return ResourceManager.GetString("SLCI_Rum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Russet potatoes.
        /// </summary>
        public static string SLCI_Russet_Potatoes {
            get {
                return ResourceManager.GetString("SLCI_Russet_Potatoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rye bread.
        /// </summary>
        public static string SLCI_Rye_Bread {
            get {
                return ResourceManager.GetString("SLCI_Rye_Bread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ryvitas.
        /// </summary>
        public static string SLCI_Ryvitas {
            get {
                return ResourceManager.GetString("SLCI_Ryvitas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saffron.
        /// </summary>
        public static string SLCI_Saffron {
            get {
                return ResourceManager.GetString("SLCI_Saffron", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sage.
        /// </summary>
        public static string SLCI_Sage {
            get {
                return ResourceManager.GetString("SLCI_Sage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salad.
        /// </summary>
        public static string SLCI_Salad {
            get {
                return ResourceManager.GetString("SLCI_Salad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salad cream.
        /// </summary>
        public static string SLCI_Salad_Cream {
            get {
                return ResourceManager.GetString("SLCI_Salad_Cream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salad dressing.
        /// </summary>
        public static string SLCI_Salad_Dressing {
            get {
                return ResourceManager.GetString("SLCI_Salad_Dressing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salad greens.
        /// </summary>
        public static string SLCI_Salad_Greens {
            get {
                return ResourceManager.GetString("SLCI_Salad_Greens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salami.
        /// </summary>
        public static string SLCI_Salami {
            get {
                return ResourceManager.GetString("SLCI_Salami", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salmon.
        /// </summary>
        public static string SLCI_Salmon {
            get {
                return ResourceManager.GetString("SLCI_Salmon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salsa.
        /// </summary>
        public static string SLCI_Salsa {
            get {
                return ResourceManager.GetString("SLCI_Salsa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salt.
        /// </summary>
        public static string SLCI_Salt {
            get {
                return ResourceManager.GetString("SLCI_Salt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Salted butter.
        /// </summary>
        public static string SLCI_Salted_Butter {
            get {
                return ResourceManager.GetString("SLCI_Salted_Butter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sandwich bags.
        /// </summary>
        public static string SLCI_Sandwich_Bags {
            get {
                return ResourceManager.GetString("SLCI_Sandwich_Bags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sardines.
        /// </summary>
        public static string SLCI_Sardines {
            get {
                return ResourceManager.GetString("SLCI_Sardines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Satsumas.
        /// </summary>
        public static string SLCI_Satsumas {
            get {
                return ResourceManager.GetString("SLCI_Satsumas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sauerkraut.
        /// </summary>
        public static string SLCI_Sauerkraut {
            get {
                return ResourceManager.GetString("SLCI_Sauerkraut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sausage.
        /// </summary>
        public static string SLCI_Sausage {
            get {
                return ResourceManager.GetString("SLCI_Sausage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scallions.
        /// </summary>
        public static string SLCI_Scallions {
            get {
                return ResourceManager.GetString("SLCI_Scallions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scallops.
        /// </summary>
        public static string SLCI_Scallops {
            get {
                return ResourceManager.GetString("SLCI_Scallops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scissors.
        /// </summary>
        public static string SLCI_Scissors {
            get {
                return ResourceManager.GetString("SLCI_Scissors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scotch.
        /// </summary>
        public static string SLCI_Scotch {
            get {
                return ResourceManager.GetString("SLCI_Scotch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sea salt.
        /// </summary>
        public static string SLCI_Sea_Salt {
            get {
                return ResourceManager.GetString("SLCI_Sea_Salt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Self-raising flour.
        /// </summary>
        public static string SLCI_Self_Raising_Flour {
            get {
                return ResourceManager.GetString("SLCI_Self_Raising_Flour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Semolina.
        /// </summary>
        public static string SLCI_Semolina {
            get {
                return ResourceManager.GetString("SLCI_Semolina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sesame oil.
        /// </summary>
        public static string SLCI_Sesame_Oil {
            get {
                return ResourceManager.GetString("SLCI_Sesame_Oil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sesame seeds.
        /// </summary>
        public static string SLCI_Sesame_Seeds {
            get {
                return ResourceManager.GetString("SLCI_Sesame_Seeds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shallots.
        /// </summary>
        public static string SLCI_Shallots {
            get {
                return ResourceManager.GetString("SLCI_Shallots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shampoo.
        /// </summary>
        public static string SLCI_Shampoo {
            get {
                return ResourceManager.GetString("SLCI_Shampoo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sharp cheddar.
        /// </summary>
        public static string SLCI_Sharp_Cheddar {
            get {
                return ResourceManager.GetString("SLCI_Sharp_Cheddar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shaving cream.
        /// </summary>
        public static string SLCI_Shaving_Cream {
            get {
                return ResourceManager.GetString("SLCI_Shaving_Cream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shaving foam.
        /// </summary>
        public static string SLCI_Shaving_Foam {
            get {
                return ResourceManager.GetString("SLCI_Shaving_Foam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sherry.
        /// </summary>
        public static string SLCI_Sherry {
            get {
                return ResourceManager.GetString("SLCI_Sherry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shortening.
        /// </summary>
        public static string SLCI_Shortening {
            get {
                return ResourceManager.GetString("SLCI_Shortening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shower cleaner.
        /// </summary>
        public static string SLCI_Shower_Cleaner {
            get {
                return ResourceManager.GetString("SLCI_Shower_Cleaner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shower gel.
        /// </summary>
        public static string SLCI_Shower_Gel {
            get {
                return ResourceManager.GetString("SLCI_Shower_Gel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shredded cheese.
        /// </summary>
        public static string SLCI_Shredded_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Shredded_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shrimp.
        /// </summary>
        public static string SLCI_Shrimp {
            get {
                return ResourceManager.GetString("SLCI_Shrimp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single cream.
        /// </summary>
        public static string SLCI_Single_Cream {
            get {
                return ResourceManager.GetString("SLCI_Single_Cream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sirloin.
        /// </summary>
        public static string SLCI_Sirloin {
            get {
                return ResourceManager.GetString("SLCI_Sirloin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skimmed milk.
        /// </summary>
        public static string SLCI_Skimmed_Milk {
            get {
                return ResourceManager.GetString("SLCI_Skimmed_Milk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sliced cheese.
        /// </summary>
        public static string SLCI_Sliced_Cheese {
            get {
                return ResourceManager.GetString("SLCI_Sliced_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sliced ham.
        /// </summary>
        public static string SLCI_Sliced_Ham {
            get {
                return ResourceManager.GetString("SLCI_Sliced_Ham", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smart water.
        /// </summary>
        public static string SLCI_Smart_Water {
            get {
                return ResourceManager.GetString("SLCI_Smart_Water", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smoked paprika.
        /// </summary>
        public static string SLCI_Smoked_Paprika {
            get {
                return ResourceManager.GetString("SLCI_Smoked_Paprika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smoked salmon.
        /// </summary>
        public static string SLCI_Smoked_Salmon {
            get {
                return ResourceManager.GetString("SLCI_Smoked_Salmon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smoked sausage.
        /// </summary>
        public static string SLCI_Smoked_Sausage {
            get {
                return ResourceManager.GetString("SLCI_Smoked_Sausage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snack bags.
        /// </summary>
        public static string SLCI_Snack_Bags {
            get {
                return ResourceManager.GetString("SLCI_Snack_Bags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snow peas.
        /// </summary>
        public static string SLCI_Snow_Peas {
            get {
                return ResourceManager.GetString("SLCI_Snow_Peas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soap.
        /// </summary>
        public static string SLCI_Soap {
            get {
                return ResourceManager.GetString("SLCI_Soap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soda.
        /// </summary>
        public static string SLCI_Soda {
            get {
                return ResourceManager.GetString("SLCI_Soda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soup.
        /// </summary>
        public static string SLCI_Soup {
            get {
                return ResourceManager.GetString("SLCI_Soup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sour cream.
        /// </summary>
        public static string SLCI_Sour_Cream {
            get {
                return ResourceManager.GetString("SLCI_Sour_Cream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sourdough bread.
        /// </summary>
        public static string SLCI_Sourdough_Bread {
            get {
                return ResourceManager.GetString("SLCI_Sourdough_Bread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soy milk.
        /// </summary>
        public static string SLCI_Soy_Milk {
            get {
                return ResourceManager.GetString("SLCI_Soy_Milk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soy sauce.
        /// </summary>
        public static string SLCI_Soy_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Soy_Sauce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spaghetti.
        /// </summary>
        public static string SLCI_Spaghetti {
            get {
                return ResourceManager.GetString("SLCI_Spaghetti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spaghetti sauce.
        /// </summary>
        public static string SLCI_Spaghetti_Sauce {
            get {
                return ResourceManager.GetString("SLCI_Spaghetti_Sauce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spanish rice.
        /// </summary>
        public static string SLCI_Spanish_Rice {
            get {
                return ResourceManager.GetString("SLCI_Spanish_Rice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sparkling water.
        /// </summary>
        public static string SLCI_Sparkling_Water {
            get {
                return ResourceManager.GetString("SLCI_Sparkling_Water", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Special K.
        /// </summary>
        public static string SLCI_Special_K {
            get {
                return ResourceManager.GetString("SLCI_Special_K", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spinach.
        /// </summary>
        public static string SLCI_Spinach {
            get {
                return ResourceManager.GetString("SLCI_Spinach", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split peas.
        /// </summary>
        public static string SLCI_Split_Peas {
            get {
                return ResourceManager.GetString("SLCI_Split_Peas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sponges.
        /// </summary>
        public static string SLCI_Sponges {
            get {
                return ResourceManager.GetString("SLCI_Sponges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spring onions.
        /// </summary>
        public static string SLCI_Spring_Onions {
            get {
                return ResourceManager.GetString("SLCI_Spring_Onions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sprinkles.
        /// </summary>
        public static string SLCI_Sprinkles {
            get {
                return ResourceManager.GetString("SLCI_Sprinkles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sprite.
        /// </summary>
        public static string SLCI_Sprite {
            get {
                return ResourceManager.GetString("SLCI_Sprite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sprouts.
        /// </summary>
        public static string SLCI_Sprouts {
            get {
                return ResourceManager.GetString("SLCI_Sprouts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Squash.
        /// </summary>
        public static string SLCI_Squash {
            get {
                return ResourceManager.GetString("SLCI_Squash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Squid.
        /// </summary>
        public static string SLCI_Squid {
            get {
                return ResourceManager.GetString("SLCI_Squid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stain remover.
        /// </summary>
        public static string SLCI_Stain_Remover {
            get {
                return ResourceManager.GetString("SLCI_Stain_Remover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stamps.
        /// </summary>
        public static string SLCI_Stamps {
            get {
                return ResourceManager.GetString("SLCI_Stamps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Steak.
        /// </summary>
        public static string SLCI_Steak {
            get {
                return ResourceManager.GetString("SLCI_Steak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strawberries.
        /// </summary>
        public static string SLCI_Strawberries {
            get {
                return ResourceManager.GetString("SLCI_Strawberries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strawberry jam.
        /// </summary>
        public static string SLCI_Strawberry_Jam {
            get {
                return ResourceManager.GetString("SLCI_Strawberry_Jam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Straws.
        /// </summary>
        public static string SLCI_Straws {
            get {
                return ResourceManager.GetString("SLCI_Straws", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to String cheese.
        /// </summary>
        public static string SLCI_String_Cheese {
            get {
                return ResourceManager.GetString("SLCI_String_Cheese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strong white flour.
        /// </summary>
        public static string SLCI_Strong_White_Flour {
            get {
                return ResourceManager.GetString("SLCI_Strong_White_Flour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stuffing.
        /// </summary>
        public static string SLCI_Stuffing {
            get {
                return ResourceManager.GetString("SLCI_Stuffing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sugar.
        /// </summary>
        public static string SLCI_Sugar {
            get {
                return ResourceManager.GetString("SLCI_Sugar", resourceCulture);
            }
        }
    }
}
