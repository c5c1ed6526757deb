/// <summary>
/// Item kinds are numbered in bands: numbers 1 to 10, fruit from 100, a pan at 1001, character
/// chips from 2000, a lantern, then coin and gem.
/// </summary>
public enum StudyItemType
{
	ONE	= 1,
	TWO	= 2,
	THREE	= 3,
	FOUR	= 4,
	FIVE	= 5,
	SIX	= 6,
	SEVEN = 7,
	EIGHT	= 8,
	NINE	= 9,
	TEN	= 10,
	
	APPLE_GOLDEN	= 100,
    APPLE_GREEN = 101,
    APPLE_RED	= 102,
    BANARA	= 110,
    PEAR	= 120,
    CHERRY	= 130,
    WATERMELON	= 140,
    WATERMELON_HALF   = 141,
	
	PAN	= 1001,
	
	MotherChip = 2000,
	FatherChip = 2001,
	XiaoMingChip = 2002,
	SugarChip = 2003,
	MeiXianChip = 2004,
	PanadaChip = 2005,
	
	LANTERN = 4000,
	
	Coin = 10000,
	Gem = 10001

}
