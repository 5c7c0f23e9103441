/*
 * Defines the game's whole Soomla store catalogue: two virtual currencies, the goods bought with
 * them or with real money, and four categories that group those goods. Each item is a public
 * static object built from the string id constants above it, and the IStoreAssets methods at the
 * end hand those same objects to Soomla in fixed arrays. Item ids tie the pieces together: a good
 * names the currency it costs by id, and a category lists its members by id rather than by object.
 * Any new item therefore needs an id constant, a static object, an entry in the matching Get
 * method and an entry in one category list, and GetVersion should be raised when the catalogue
 * changes.
 */
using System.Collections.Generic;
using Soomla.Store;

namespace ElneRex.Store
{
	/// <summary>
	/// Suggested FatStore class to add to your game.  This holds all your virtual items.
	/// </summary>
	public class FatStore : IStoreAssets
	{
		/** STATIC DATA **/
		// Backing fields
		
			public const string KEYS_CURRENCY_ITEM_ID = "currency_keys";
	    
			/// <summary>
			/// Id of the currency every rink good is priced in. No currency pack exists in this
			/// catalogue, because GetCurrencyPacks returns an empty array. Its balance is therefore
			/// not bought here, and the rink prices further down act as thresholds on it.
			/// </summary>
			public const string RINK_CURRENCY_ITEM_ID = "currency_rink";
	    
			/// <summary>
			/// Id of the single-use door good, which costs 1 unit of KEYS_CURRENCY_ITEM_ID. A
			/// SingleUseVG can be bought repeatedly and its balance grows by one each time, so a
			/// player holding 3 keys can buy three door openings and is left with 0 keys.
			/// </summary>
			public const string DOOR_OPEN_01_ITEM_ID = "door_open_01";
	    
			/// <summary>
			/// Item ids like this one are Soomla's own keys for a good, and the other goods, the
			/// categories and the prices refer to each other through them. The paired _PRODUCT_ID
			/// constants hold the id the platform app store knows a paid item by. The two sets of
			/// ids are separate and need not look alike.
			/// </summary>
			public const string REMOVE_ADVERTS_01_ITEM_ID = "remove_adverts_01";
	    
			/// <summary>
			/// REMOVE_ADVERTS_01_GOOD below writes this value as a string literal instead of using
			/// the constant. Every character good does the same with its own product id. Changing
			/// only a constant here therefore leaves the market item that is actually registered
			/// unchanged, so edit both places together.
			/// </summary>
			public const string REMOVE_ADVERTS_01_PRODUCT_ID = "bh_noads";
	    
		/// <summary>
		/// The only character without a matching product id constant. Instead of a market purchase,
		/// it is priced at 0 units of the keys currency.
		/// </summary>
		public const string CHARACTER_ROOKIE_ITEM_ID = "character_rookie";
	    
			public const string CHARACTER_ANAHEIM_ITEM_ID = "character_anaheim";
	    
			public const string CHARACTER_ANAHEIM_PRODUCT_ID = "bh_anaheim";
	    
			public const string CHARACTER_ARIZONA_ITEM_ID = "character_arizona";
	    
			public const string CHARACTER_ARIZONA_PRODUCT_ID = "bh_arizona";
	    
			public const string CHARACTER_BOSTON_ITEM_ID = "character_boston";
	    
			public const string CHARACTER_BOSTON_PRODUCT_ID = "bh_boston";
	    
			public const string CHARACTER_BUFFALO_ITEM_ID = "character_buffalo";
	    
			public const string CHARACTER_BUFFALO_PRODUCT_ID = "bh_buffalo";
	    
			public const string CHARACTER_CALGARY_ITEM_ID = "character_calgary";
	    
			public const string CHARACTER_CALGARY_PRODUCT_ID = "bh_calgary";
	    
			public const string CHARACTER_CAROLINA_ITEM_ID = "character_carolina";
	    
			public const string CHARACTER_CAROLINA_PRODUCT_ID = "bh_carolina";
	    
			public const string CHARACTER_CHICAGO_ITEM_ID = "character_chicago";
	    
			public const string CHARACTER_CHICAGO_PRODUCT_ID = "bh_chicago";
	    
			public const string CHARACTER_CLEVELAND_ITEM_ID = "character_cleveland";
	    
			public const string CHARACTER_CLEVELAND_PRODUCT_ID = "bh_cleveland";
	    
			public const string CHARACTER_COLORADO_ITEM_ID = "character_colorado";
	    
			public const string CHARACTER_COLORADO_PRODUCT_ID = "bh_colorado";
	    
			public const string CHARACTER_COLUMBUS_ITEM_ID = "character_columbus";
	    
			public const string CHARACTER_COLUMBUS_PRODUCT_ID = "bh_columbus";
	    
			public const string CHARACTER_DALLAS_ITEM_ID = "character_dallas";
	    
			public const string CHARACTER_DALLAS_PRODUCT_ID = "bh_dallas";
	    
			public const string CHARACTER_DETROIT_ITEM_ID = "character_detroit";
	    
			public const string CHARACTER_DETROIT_PRODUCT_ID = "bh_detroit";
	    
			public const string CHARACTER_EDMONTON_ITEM_ID = "character_edmonton";
	    
			public const string CHARACTER_EDMONTON_PRODUCT_ID = "bh_edmonton";
	    
			public const string CHARACTER_FLORIDA_ITEM_ID = "character_florida";
	    
			public const string CHARACTER_FLORIDA_PRODUCT_ID = "bh_florida";
	    
			/// <summary>
			/// The item id and the product id are spelled differently here ("losangles" and
			/// "losangeles"). Each must stay exactly as written, because other code finds the good
			/// by the first, and the app store finds the purchase by the second.
			/// </summary>
			public const string CHARACTER_LOSANGLES_ITEM_ID = "character_losangles";
	    
			public const string CHARACTER_LOSANGLES_PRODUCT_ID = "bh_losangeles";
	    
			public const string CHARACTER_MINNESOTA_ITEM_ID = "character_minnesota";
	    
			public const string CHARACTER_MINNESOTA_PRODUCT_ID = "bh_minnesota";
	    
			public const string CHARACTER_MONTREAL_ITEM_ID = "character_montreal";
	    
			public const string CHARACTER_MONTREAL_PRODUCT_ID = "bh_montreal";
	    
			public const string CHARACTER_NASHVILLE_ITEM_ID = "character_nashville";
	    
			public const string CHARACTER_NASHVILLE_PRODUCT_ID = "bh_nashville";
	    
			public const string CHARACTER_NEWJERSEY_ITEM_ID = "character_newjersey";
	    
			public const string CHARACTER_NEWJERSEY_PRODUCT_ID = "bh_newjersey";
	    
			public const string CHARACTER_NEWYORK_ITEM_ID = "character_newyork";
	    
			public const string CHARACTER_NEWYORK_PRODUCT_ID = "bh_newyork";
	    
			public const string CHARACTER_NEWYORKERS_ITEM_ID = "character_newyorkers";
	    
			public const string CHARACTER_NEWYORKERS_PRODUCT_ID = "bh_newyorkers";
	    
			public const string CHARACTER_OTTAWA_ITEM_ID = "character_ottawa";
	    
			public const string CHARACTER_OTTAWA_PRODUCT_ID = "bh_ottawa";
	    
			public const string CHARACTER_PHOENIX_ITEM_ID = "character_phoenix";
	    
			public const string CHARACTER_PHOENIX_PRODUCT_ID = "bh_phoenix";
	    
			public const string CHARACTER_PHILADELPHIA_ITEM_ID = "character_philadelphia";
	    
			public const string CHARACTER_PHILADELPHIA_PRODUCT_ID = "bh_philadelphia";
	    
			public const string CHARACTER_PITTSBURGH_ITEM_ID = "character_pittsburgh";
	    
			public const string CHARACTER_PITTSBURGH_PRODUCT_ID = "bh_pittsburgh";
	    
			public const string CHARACTER_STLOUIS_ITEM_ID = "character_stlouis";
	    
			public const string CHARACTER_STLOUIS_PRODUCT_ID = "bh_stlouis";
	    
			public const string CHARACTER_SANJOSE_ITEM_ID = "character_sanjose";
	    
			public const string CHARACTER_SANJOSE_PRODUCT_ID = "bh_sanjose";
	    
			public const string CHARACTER_TAMPABAY_ITEM_ID = "character_tampabay";
	    
			public const string CHARACTER_TAMPABAY_PRODUCT_ID = "bh_tampabay";
	    
			public const string CHARACTER_TORONTO_ITEM_ID = "character_toronto";
	    
			public const string CHARACTER_TORONTO_PRODUCT_ID = "bh_toronto";
	    
			public const string CHARACTER_VANCOUVER_ITEM_ID = "character_vancouver";
	    
			public const string CHARACTER_VANCOUVER_PRODUCT_ID = "bh_vancouver";
	    
			public const string CHARACTER_WASHINGTON_ITEM_ID = "character_washington";
	    
			public const string CHARACTER_WASHINGTON_PRODUCT_ID = "bh_washington";
	    
			public const string CHARACTER_WINNIPEG_ITEM_ID = "character_winnipeg";
	    
			public const string CHARACTER_WINNIPEG_PRODUCT_ID = "bh_winnipeg";
	    
			/// <summary>
			/// Mascot characters use the same item id and product id pairing as the city
			/// characters. They are also members of the same Characters category, so they share its
			/// single equipped slot with the city characters rather than having one of their own.
			/// </summary>
			public const string CHARACTER_MASCOT_LION_ITEM_ID = "character_mascot_lion";
	    
			public const string CHARACTER_MASCOT_LION_PRODUCT_ID = "bh_lionmascot";
	    
			public const string CHARACTER_MASCOT_MOOSE_ITEM_ID = "character_mascot_moose";
	    
			public const string CHARACTER_MASCOT_MOOSE_PRODUCT_ID = "bh_moose";
	    
			public const string CHARACTER_MASCOT_ORCA_ITEM_ID = "character_mascot_orca";
	    
			public const string CHARACTER_MASCOT_ORCA_PRODUCT_ID = "bh_orca";
	    
			public const string CHARACTER_MASCOT_SHARK_ITEM_ID = "character_mascot_shark";
	    
			public const string CHARACTER_MASCOT_SHARK_PRODUCT_ID = "bh_shark";
	    
			public const string CHARACTER_MASCOT_SABRETOOTH_ITEM_ID = "character_mascot_sabretooth";
	    
			public const string CHARACTER_MASCOT_SABRETOOTH_PRODUCT_ID = "bh_sabretooth";
	    
			public const string CHARACTER_MASCOT_DEVIL_ITEM_ID = "character_mascot_devil";
	    
			public const string CHARACTER_MASCOT_DEVIL_PRODUCT_ID = "bh_devil";
	    
			public const string CHARACTER_MASCOT_POLARBEAR_ITEM_ID = "character_mascot_polarbear";
	    
			public const string CHARACTER_MASCOT_POLARBEAR_PRODUCT_ID = "bh_polarbear";
	    
			public const string CHARACTER_MASCOT_DUCK_ITEM_ID = "character_mascot_duck";
	    
			public const string CHARACTER_MASCOT_DUCK_PRODUCT_ID = "bh_duck";
	    
			public const string CHARACTER_MASCOT_FROG_ITEM_ID = "character_mascot_frog";
	    
			public const string CHARACTER_MASCOT_FROG_PRODUCT_ID = "bh_frog";
	    
			public const string CHARACTER_MASCOT_FIGURESKATER_ITEM_ID = "character_mascot_figureskater";
	    
			public const string CHARACTER_MASCOT_FIGURESKATER_PRODUCT_ID = "bh_figureskater";
	    
			public const string CHARACTER_MASCOT_SNOWMAN_ITEM_ID = "character_mascot_snowman";
	    
			public const string CHARACTER_MASCOT_SNOWMAN_PRODUCT_ID = "bh_snowman";
	    
			public const string CHARACTER_MASCOT_ESKIMO_ITEM_ID = "character_mascot_eskimo";
	    
			public const string CHARACTER_MASCOT_ESKIMO_PRODUCT_ID = "bh_eskimo";
	    
			public const string CHARACTER_MASCOT_ICEQUEEN_ITEM_ID = "character_mascot_icequeen";
	    
			public const string CHARACTER_MASCOT_ICEQUEEN_PRODUCT_ID = "bh_icequeen";
	    
			public const string CHARACTER_MASCOT_LUMBERJACK_ITEM_ID = "character_mascot_lumberjack";
	    
			public const string CHARACTER_MASCOT_LUMBERJACK_PRODUCT_ID = "bh_lumberjack";
	    
			public const string CHARACTER_MASCOT_PENGUIN_ITEM_ID = "character_mascot_penguin";
	    
			public const string CHARACTER_MASCOT_PENGUIN_PRODUCT_ID = "bh_penguin";
	    
			public const string CHARACTER_MASCOT_SPEEDSKATER_ITEM_ID = "character_mascot_speedskater";
	    
			public const string CHARACTER_MASCOT_SPEEDSKATER_PRODUCT_ID = "bh_speedskater";
	    
			public const string CHARACTER_MASCOT_YETI_ITEM_ID = "character_mascot_yeti";
	    
			public const string CHARACTER_MASCOT_YETI_PRODUCT_ID = "bh_yeti";
	    
			public const string RINK_ICE_ITEM_ID = "rink_ice";
	    
			public const string RINK_WOOD_ITEM_ID = "rink_wood";
	    
			public const string RINK_GRASS_ITEM_ID = "rink_grass";
	    
			public const string RINK_CONCRETE_ITEM_ID = "rink_concrete";
	    
			public const string RINK_PINK_ICE_ITEM_ID = "rink_pink_ice";
	    
	    // Static IDs and objects
		
		/** Virtual Currencies **/

		public static VirtualCurrency KEYS_CURRENCY = new VirtualCurrency(
			"Keys",											// name
			string.Empty,												// description
			KEYS_CURRENCY_ITEM_ID											// item id
		);
        
		/// <summary>
		/// Rink goods cost 0, 5, 10, 20 and 40 of this currency, in declaration order. For example,
		/// a balance of 12 is at or above the prices of Ice, Wood and Grass but below Concrete's
		/// 20. Soomla refuses a PurchaseWithVirtualItem when the balance is below the amount, and
		/// otherwise deducts the amount once the purchase succeeds.
		/// </summary>
		public static VirtualCurrency RINK_CURRENCY = new VirtualCurrency(
			"Rink Currency",											// name
			"Used only as an indicator of characters needed to unlock rinks",												// description
			RINK_CURRENCY_ITEM_ID											// item id
		);
        
		/** Virtual Goods **/

		public static VirtualGood DOOR_OPEN_01_GOOD = new SingleUseVG(
			"Door Open", 								// name
			"Open a Door", // description
			DOOR_OPEN_01_ITEM_ID, 						// item id
	
			new PurchaseWithVirtualItem(
				KEYS_CURRENCY_ITEM_ID,
				1)
		);
        
		/// <summary>
		/// A LifetimeVG is owned at most once, so after the first successful purchase its balance
		/// stays at 1 and it cannot be bought again. The MarketItem pairs the app store product id
		/// with a price of 1.99. This is the only good here that builds its MarketItem explicitly
		/// rather than through the two-argument PurchaseWithMarket shorthand.
		/// </summary>
		public static VirtualGood REMOVE_ADVERTS_01_GOOD = new LifetimeVG(
			"Remove Adverts", 								// name
			"Remove Ads Forever!", // description
			REMOVE_ADVERTS_01_ITEM_ID, 						// item id
	
			new PurchaseWithMarket(
				new MarketItem("bh_noads",
				1.99))
		);
        
		/// <summary>
		/// A price of 0 keys means the purchase succeeds even with an empty key balance. The good
		/// is created from the start, like every other item here. As an EquippableVG using the
		/// CATEGORY model, it can be equipped only while no other member of the Characters category
		/// is equipped.
		/// </summary>
		public static EquippableVG CHARACTER_ROOKIE = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Rookie",											// name
			"Rookie",												// description
			CHARACTER_ROOKIE_ITEM_ID											// item id
			,
			new PurchaseWithVirtualItem(
				KEYS_CURRENCY_ITEM_ID,
				0)
		);
		/// <summary>
		/// First of the real-money characters. Each one from here through CHARACTER_MASCOT_YETI
		/// uses PurchaseWithMarket with a string product id and a price of 0.99. The two-argument
		/// form builds the MarketItem internally, and the price is only the amount recorded in this
		/// catalogue. EquippableVG derives from LifetimeVG, so each character is owned at most
		/// once, like the advert removal good.
		/// </summary>
		public static EquippableVG CHARACTER_ANAHEIM = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Anaheim",											// name
			"Anaheim",												// description
			CHARACTER_ANAHEIM_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_anaheim",
				0.99)
		);
		public static EquippableVG CHARACTER_ARIZONA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Arizona",											// name
			"Arizona",												// description
			CHARACTER_ARIZONA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_arizona",
				0.99)
		);
		public static EquippableVG CHARACTER_BOSTON = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Boston",											// name
			"Boston",												// description
			CHARACTER_BOSTON_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_boston",
				0.99)
		);
		public static EquippableVG CHARACTER_BUFFALO = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Buffalo",											// name
			"Buffalo",												// description
			CHARACTER_BUFFALO_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_buffalo",
				0.99)
		);
		public static EquippableVG CHARACTER_CALGARY = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Calgary",											// name
			"Calgary",												// description
			CHARACTER_CALGARY_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_calgary",
				0.99)
		);
		public static EquippableVG CHARACTER_CAROLINA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Carolina",											// name
			"Carolina",												// description
			CHARACTER_CAROLINA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_carolina",
				0.99)
		);
		public static EquippableVG CHARACTER_CHICAGO = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Chicago",											// name
			"Chicago",												// description
			CHARACTER_CHICAGO_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_chicago",
				0.99)
		);
		public static EquippableVG CHARACTER_CLEVELAND = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Cleveland",											// name
			"Cleveland",												// description
			CHARACTER_CLEVELAND_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_cleveland",
				0.99)
		);
		public static EquippableVG CHARACTER_COLORADO = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Colorado",											// name
			"Colorado",												// description
			CHARACTER_COLORADO_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_colorado",
				0.99)
		);
		public static EquippableVG CHARACTER_COLUMBUS = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Columbus",											// name
			"Columbus",												// description
			CHARACTER_COLUMBUS_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_columbus",
				0.99)
		);
		public static EquippableVG CHARACTER_DALLAS = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Dallas",											// name
			"Dallas",												// description
			CHARACTER_DALLAS_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_dallas",
				0.99)
		);
		public static EquippableVG CHARACTER_DETROIT = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Detroit",											// name
			"Detroit",												// description
			CHARACTER_DETROIT_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_detroit",
				0.99)
		);
		public static EquippableVG CHARACTER_EDMONTON = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Edmonton",											// name
			"Edmonton",												// description
			CHARACTER_EDMONTON_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_edmonton",
				0.99)
		);
		public static EquippableVG CHARACTER_FLORIDA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Florida",											// name
			"Florida",												// description
			CHARACTER_FLORIDA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_florida",
				0.99)
		);
		/// <summary>
		/// The field and the item id constant use the spelling "LOSANGLES" and "losangles", while
		/// the display name, description and product id use "Los Angeles". Lookups go by the id
		/// strings, so a search for the correct spelling will not find the constant.
		/// </summary>
		public static EquippableVG CHARACTER_LOSANGLES = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#LosAngeles",											// name
			"Los Angeles",												// description
			CHARACTER_LOSANGLES_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_losangeles",
				0.99)
		);
		public static EquippableVG CHARACTER_MINNESOTA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Minnesota",											// name
			"Minnesota",												// description
			CHARACTER_MINNESOTA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_minnesota",
				0.99)
		);
		public static EquippableVG CHARACTER_MONTREAL = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Montreal",											// name
			"Montreal",												// description
			CHARACTER_MONTREAL_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_montreal",
				0.99)
		);
		public static EquippableVG CHARACTER_NASHVILLE = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Nashville",											// name
			"Nashville",												// description
			CHARACTER_NASHVILLE_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_nashville",
				0.99)
		);
		public static EquippableVG CHARACTER_NEWJERSEY = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#NewJersey",											// name
			"New Jersey",												// description
			CHARACTER_NEWJERSEY_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_newjersey",
				0.99)
		);
		public static EquippableVG CHARACTER_NEWYORK = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#NewYork",											// name
			"New York",												// description
			CHARACTER_NEWYORK_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_newyork",
				0.99)
		);
		public static EquippableVG CHARACTER_NEWYORKERS = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#NewYorkers",											// name
			"New Yorkers",												// description
			CHARACTER_NEWYORKERS_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_newyorkers",
				0.99)
		);
		public static EquippableVG CHARACTER_OTTAWA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Ottawa",											// name
			"Ottawa",												// description
			CHARACTER_OTTAWA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_ottawa",
				0.99)
		);
		public static EquippableVG CHARACTER_PHOENIX = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Phoenix",											// name
			"Phoenix",												// description
			CHARACTER_PHOENIX_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_phoenix",
				0.99)
		);
		public static EquippableVG CHARACTER_PHILADELPHIA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Philadelphia",											// name
			"Philadelphia",												// description
			CHARACTER_PHILADELPHIA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_philadelphia",
				0.99)
		);
		public static EquippableVG CHARACTER_PITTSBURGH = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Pittsburgh",											// name
			"Pittsburgh",												// description
			CHARACTER_PITTSBURGH_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_pittsburgh",
				0.99)
		);
		public static EquippableVG CHARACTER_STLOUIS = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#StLouis",											// name
			"St. Louis",												// description
			CHARACTER_STLOUIS_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_stlouis",
				0.99)
		);
		public static EquippableVG CHARACTER_SANJOSE = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#SanJose",											// name
			"San Jose",												// description
			CHARACTER_SANJOSE_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_sanjose",
				0.99)
		);
		public static EquippableVG CHARACTER_TAMPABAY = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#TampaBay",											// name
			"Tampa Bay",												// description
			CHARACTER_TAMPABAY_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_tampabay",
				0.99)
		);
		public static EquippableVG CHARACTER_TORONTO = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Toronto",											// name
			"Toronto",												// description
			CHARACTER_TORONTO_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_toronto",
				0.99)
		);
		public static EquippableVG CHARACTER_VANCOUVER = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Vancouver",											// name
			"Vancouver",												// description
			CHARACTER_VANCOUVER_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_vancouver",
				0.99)
		);
		public static EquippableVG CHARACTER_WASHINGTON = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Washington",											// name
			"Washington",												// description
			CHARACTER_WASHINGTON_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_washington",
				0.99)
		);
		public static EquippableVG CHARACTER_WINNIPEG = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Winnipeg",											// name
			"Winnipeg",												// description
			CHARACTER_WINNIPEG_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_winnipeg",
				0.99)
		);
		/// <summary>
		/// First mascot character. Its product id, "bh_lionmascot", does not follow the short "bh_"
		/// plus mascot name pattern used by the other mascots, so do not build product ids from
		/// names.
		/// </summary>
		public static EquippableVG CHARACTER_MASCOT_LION = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Lion",											// name
			"Lion",												// description
			CHARACTER_MASCOT_LION_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_lionmascot",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_MOOSE = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Moose",											// name
			"Moose",												// description
			CHARACTER_MASCOT_MOOSE_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_moose",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_ORCA = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Orca",											// name
			"Orca",												// description
			CHARACTER_MASCOT_ORCA_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_orca",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_SHARK = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Shark",											// name
			"Shark",												// description
			CHARACTER_MASCOT_SHARK_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_shark",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_SABRETOOTH = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Sabretooth",											// name
			"Sabretooth",												// description
			CHARACTER_MASCOT_SABRETOOTH_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_sabretooth",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_DEVIL = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Devil",											// name
			"Devil",												// description
			CHARACTER_MASCOT_DEVIL_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_devil",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_POLARBEAR = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Polarbear",											// name
			"Polar bear",												// description
			CHARACTER_MASCOT_POLARBEAR_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_polarbear",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_DUCK = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Duck",											// name
			"Duck",												// description
			CHARACTER_MASCOT_DUCK_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_duck",
				0.99)
		);
		/// <summary>
		/// The field name and both ids say frog, while the name and description say Wasp. Code that
		/// finds this good goes by CHARACTER_MASCOT_FROG_ITEM_ID, so renaming the displayed text
		/// does not affect lookups or purchases.
		/// </summary>
		public static EquippableVG CHARACTER_MASCOT_FROG = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Wasp",											// name
			"Wasp",												// description
			CHARACTER_MASCOT_FROG_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_frog",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_FIGURESKATER = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#FigureSkater",											// name
			"Figure skater",												// description
			CHARACTER_MASCOT_FIGURESKATER_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_figureskater",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_SNOWMAN = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Snowman",											// name
			"Snowman",												// description
			CHARACTER_MASCOT_SNOWMAN_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_snowman",
				0.99)
		);
		/// <summary>
		/// As with the frog character, the field name and ids say eskimo while the name and
		/// description say Sherpa. Only the ids are used to link this good to its category, its
		/// purchase and any stored balance.
		/// </summary>
		public static EquippableVG CHARACTER_MASCOT_ESKIMO = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Sherpa",											// name
			"Sherpa",												// description
			CHARACTER_MASCOT_ESKIMO_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_eskimo",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_ICEQUEEN = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#IceQueen",											// name
			"Ice Queen",												// description
			CHARACTER_MASCOT_ICEQUEEN_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_icequeen",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_LUMBERJACK = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Lumberjack",											// name
			"Lumberjack",												// description
			CHARACTER_MASCOT_LUMBERJACK_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_lumberjack",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_PENGUIN = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Penguin",											// name
			"Penguin",												// description
			CHARACTER_MASCOT_PENGUIN_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_penguin",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_SPEEDSKATER = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#SpeedSkater",											// name
			"Speed Skater",												// description
			CHARACTER_MASCOT_SPEEDSKATER_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_speedskater",
				0.99)
		);
		public static EquippableVG CHARACTER_MASCOT_YETI = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Yeti",											// name
			"Yeti",												// description
			CHARACTER_MASCOT_YETI_ITEM_ID											// item id
			,
			new PurchaseWithMarket(
				"bh_yeti",
				0.99)
		);
		/// <summary>
		/// The rink fields are declared as VirtualGood even though each holds an EquippableVG,
		/// unlike the character fields. Code that needs equipping members must cast them first. At
		/// a price of 0, Ice can be bought with a zero rink balance, and Soomla's 0-unit deduction
		/// leaves that balance as it was.
		/// </summary>
		public static VirtualGood RINK_ICE_GOOD = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Ice",											// name
			"Basic Ice Rink",												// description
			RINK_ICE_ITEM_ID											// item id
			,
			new PurchaseWithVirtualItem(
				RINK_CURRENCY_ITEM_ID,
				0)
		);
		/// <summary>
		/// Wood needs at least 5 units of rink currency. A successful purchase deducts 5, so a
		/// balance of 7 drops to 2 afterwards.
		/// </summary>
		public static VirtualGood RINK_WOOD_GOOD = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Wood",											// name
			"Unlock 5 Characters",												// description
			RINK_WOOD_ITEM_ID											// item id
			,
			new PurchaseWithVirtualItem(
				RINK_CURRENCY_ITEM_ID,
				5)
		);
		/// <summary>
		/// Grass needs at least 10 units of rink currency. For example, a balance of 9 fails the
		/// check, while a balance of 10 passes and drops to 0.
		/// </summary>
		public static VirtualGood RINK_GRASS_GOOD = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Grass",											// name
			"Unlock 10 Characters",												// description
			RINK_GRASS_ITEM_ID											// item id
			,
			new PurchaseWithVirtualItem(
				RINK_CURRENCY_ITEM_ID,
				10)
		);
		/// <summary>
		/// Concrete costs 20 units of rink currency. This price, not the description text, is what
		/// Soomla compares against the balance: a balance of 15 is refused and a balance of 20 is
		/// accepted.
		/// </summary>
		public static VirtualGood RINK_CONCRETE_GOOD = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#Concrete",											// name
			"Unlock 15 Characters",												// description
			RINK_CONCRETE_ITEM_ID											// item id
			,
			new PurchaseWithVirtualItem(
				RINK_CURRENCY_ITEM_ID,
				20)
		);
		/// <summary>
		/// Pink Ice costs 40 units of rink currency, the highest rink price and twice Concrete's.
		/// As with the other rinks, a successful purchase deducts the full amount from the balance.
		/// </summary>
		public static VirtualGood RINK_PINK_ICE_GOOD = new EquippableVG(
		    EquippableVG.EquippingModel.CATEGORY,  					// equipping model
			"#PinkIce",											// name
			"Unlock 20 Characters",												// description
			RINK_PINK_ICE_ITEM_ID											// item id
			,
			new PurchaseWithVirtualItem(
				RINK_CURRENCY_ITEM_ID,
				40)
		);
        
		/** Virtual Currency Packs **/
		
		/** Virtual Categories **/
		public static VirtualCategory DOORS_CATEGORY = new VirtualCategory(
			"Doors", new List<string>(new string[] { DOOR_OPEN_01_ITEM_ID})
		);
		/// <summary>
		/// Categories hold member ids as plain strings rather than references to the good objects.
		/// Their static initialisers therefore do not depend on the goods above being constructed
		/// first. A mistyped id here, however, will silently fail to match any good.
		/// </summary>
		public static VirtualCategory ADVERTS_CATEGORY = new VirtualCategory(
			"Adverts", new List<string>(new string[] { REMOVE_ADVERTS_01_ITEM_ID})
		);
		/// <summary>
		/// Lists all the city and mascot characters, including Rookie, in the same order GetGoods
		/// returns them. Because every character uses the CATEGORY equipping model, equipping any
		/// one of them means no other character in this list stays equipped.
		/// </summary>
		public static VirtualCategory CHARACTERS_CATEGORY = new VirtualCategory(
			"Characters", new List<string>(new string[] { CHARACTER_ROOKIE_ITEM_ID, CHARACTER_ANAHEIM_ITEM_ID, CHARACTER_ARIZONA_ITEM_ID, CHARACTER_BOSTON_ITEM_ID, CHARACTER_BUFFALO_ITEM_ID, CHARACTER_CALGARY_ITEM_ID, CHARACTER_CAROLINA_ITEM_ID, CHARACTER_CHICAGO_ITEM_ID, CHARACTER_CLEVELAND_ITEM_ID, CHARACTER_COLORADO_ITEM_ID, CHARACTER_COLUMBUS_ITEM_ID, CHARACTER_DALLAS_ITEM_ID, CHARACTER_DETROIT_ITEM_ID, CHARACTER_EDMONTON_ITEM_ID, CHARACTER_FLORIDA_ITEM_ID, CHARACTER_LOSANGLES_ITEM_ID, CHARACTER_MINNESOTA_ITEM_ID, CHARACTER_MONTREAL_ITEM_ID, CHARACTER_NASHVILLE_ITEM_ID, CHARACTER_NEWJERSEY_ITEM_ID, CHARACTER_NEWYORK_ITEM_ID, CHARACTER_NEWYORKERS_ITEM_ID, CHARACTER_OTTAWA_ITEM_ID, CHARACTER_PHOENIX_ITEM_ID, CHARACTER_PHILADELPHIA_ITEM_ID, CHARACTER_PITTSBURGH_ITEM_ID, CHARACTER_STLOUIS_ITEM_ID, CHARACTER_SANJOSE_ITEM_ID, CHARACTER_TAMPABAY_ITEM_ID, CHARACTER_TORONTO_ITEM_ID, CHARACTER_VANCOUVER_ITEM_ID, CHARACTER_WASHINGTON_ITEM_ID, CHARACTER_WINNIPEG_ITEM_ID, CHARACTER_MASCOT_LION_ITEM_ID, CHARACTER_MASCOT_MOOSE_ITEM_ID, CHARACTER_MASCOT_ORCA_ITEM_ID, CHARACTER_MASCOT_SHARK_ITEM_ID, CHARACTER_MASCOT_SABRETOOTH_ITEM_ID, CHARACTER_MASCOT_DEVIL_ITEM_ID, CHARACTER_MASCOT_POLARBEAR_ITEM_ID, CHARACTER_MASCOT_DUCK_ITEM_ID, CHARACTER_MASCOT_FROG_ITEM_ID, CHARACTER_MASCOT_FIGURESKATER_ITEM_ID, CHARACTER_MASCOT_SNOWMAN_ITEM_ID, CHARACTER_MASCOT_ESKIMO_ITEM_ID, CHARACTER_MASCOT_ICEQUEEN_ITEM_ID, CHARACTER_MASCOT_LUMBERJACK_ITEM_ID, CHARACTER_MASCOT_PENGUIN_ITEM_ID, CHARACTER_MASCOT_SPEEDSKATER_ITEM_ID, CHARACTER_MASCOT_YETI_ITEM_ID})
		);
		/// <summary>
		/// The five rinks form their own category, separate from Characters. A rink can therefore
		/// be equipped alongside a character, but only one rink can be equipped at a time.
		/// </summary>
		public static VirtualCategory RINKS_CATEGORY = new VirtualCategory(
			"Rinks", new List<string>(new string[] { RINK_ICE_ITEM_ID, RINK_WOOD_ITEM_ID, RINK_GRASS_ITEM_ID, RINK_CONCRETE_ITEM_ID, RINK_PINK_ICE_ITEM_ID})
		);

        /// <summary>
        /// Soomla compares this number with the value it saved from an earlier run to decide
        /// whether to reload the catalogue. Raise it whenever an item, price, id or category
        /// changes, otherwise the earlier saved metadata may continue to be used.
        /// </summary>
        public int GetVersion() {
            return 10;
        }

        /** IStoreAssets methods **/

		public VirtualCurrency[] GetCurrencies() {
            // Each call allocates a new array, but the elements are the shared static currency
            // objects. Changing one of them through the returned array changes what every later
            // call returns, and what each good priced in that currency refers to.
            return new VirtualCurrency[]{  KEYS_CURRENCY, RINK_CURRENCY };
        }

        /// <summary>
        /// Every good that a category lists by id must appear in this array; if one is missing,
        /// Soomla has no good to match that id. Conversely, each good here belongs to exactly one
        /// of the four categories.
        /// </summary>
        public VirtualGood[] GetGoods() {
            // Order matches declaration order: the door, advert removal, the characters in
            // category order, then the rinks from cheapest to most expensive. As with
            // GetCurrencies, the array is new on each call but its elements are the shared static
            // good objects.
            return new VirtualGood[]{  DOOR_OPEN_01_GOOD, REMOVE_ADVERTS_01_GOOD, CHARACTER_ROOKIE, CHARACTER_ANAHEIM, CHARACTER_ARIZONA, CHARACTER_BOSTON, CHARACTER_BUFFALO, CHARACTER_CALGARY, CHARACTER_CAROLINA, CHARACTER_CHICAGO, CHARACTER_CLEVELAND, CHARACTER_COLORADO, CHARACTER_COLUMBUS, CHARACTER_DALLAS, CHARACTER_DETROIT, CHARACTER_EDMONTON, CHARACTER_FLORIDA, CHARACTER_LOSANGLES, CHARACTER_MINNESOTA, CHARACTER_MONTREAL, CHARACTER_NASHVILLE, CHARACTER_NEWJERSEY, CHARACTER_NEWYORK, CHARACTER_NEWYORKERS, CHARACTER_OTTAWA, CHARACTER_PHOENIX, CHARACTER_PHILADELPHIA, CHARACTER_PITTSBURGH, CHARACTER_STLOUIS, CHARACTER_SANJOSE, CHARACTER_TAMPABAY, CHARACTER_TORONTO, CHARACTER_VANCOUVER, CHARACTER_WASHINGTON, CHARACTER_WINNIPEG, CHARACTER_MASCOT_LION, CHARACTER_MASCOT_MOOSE, CHARACTER_MASCOT_ORCA, CHARACTER_MASCOT_SHARK, CHARACTER_MASCOT_SABRETOOTH, CHARACTER_MASCOT_DEVIL, CHARACTER_MASCOT_POLARBEAR, CHARACTER_MASCOT_DUCK, CHARACTER_MASCOT_FROG, CHARACTER_MASCOT_FIGURESKATER, CHARACTER_MASCOT_SNOWMAN, CHARACTER_MASCOT_ESKIMO, CHARACTER_MASCOT_ICEQUEEN, CHARACTER_MASCOT_LUMBERJACK, CHARACTER_MASCOT_PENGUIN, CHARACTER_MASCOT_SPEEDSKATER, CHARACTER_MASCOT_YETI, RINK_ICE_GOOD, RINK_WOOD_GOOD, RINK_GRASS_GOOD, RINK_CONCRETE_GOOD, RINK_PINK_ICE_GOOD };
        }

        /// <summary>
        /// This catalogue defines no currency packs, so neither keys nor rink currency can be
        /// bought as a pack here.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks() {
            // Returns an empty array rather than null, so code that loops over the packs simply
            // does nothing instead of failing on a null reference.
            return new VirtualCurrencyPack[]{};
        }

        /// <summary>
        /// Returns the four categories in declaration order. Together they cover every good
        /// returned by GetGoods, and no good id appears in more than one category list.
        /// </summary>
        public VirtualCategory[] GetCategories() {
            return new VirtualCategory[]{ DOORS_CATEGORY, ADVERTS_CATEGORY, CHARACTERS_CATEGORY, RINKS_CATEGORY };
        }
	}
}
