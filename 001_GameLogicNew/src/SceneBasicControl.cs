/*
 * Plain value records that pair a spawn position with what to place there. Item and study-item
 * records also carry a type and a Rate.
 */
using UnityEngine;

public struct ItemCreateInfo
{
	public Vector3	ItemPos;
	public int		ItemType;
	public int		Rate;
	
	/// <summary>
	/// Rate defaults to 100 when the caller leaves it out.
	/// </summary>
	public ItemCreateInfo(Vector3 _itemPos, int _itemType, int _rate=100)
	{
		ItemPos = _itemPos;
		ItemType = _itemType;
		Rate = _rate;
	}
}

public struct CreateInfo4SI
{
	public Vector3		ItemPos;
	public StudyItemType 		SIType;
	public int			Rate;
	
	public CreateInfo4SI(Vector3 _itemPos, StudyItemType _siType, int _rate = 100)
	{
		ItemPos = _itemPos;
		SIType  = _siType;
		Rate	= _rate;
	}
}
/// <summary>
/// The accelerate, decelerate, bounce and mud trick records carry only a type and a position, with
/// no rate.
/// </summary>
public struct AccelerateTrickInfo
{
	public AccelerateType Type;
	public Vector3 Pos;

	public AccelerateTrickInfo(AccelerateType _type, Vector3 _pos)
	{
		Type = _type;
		Pos = _pos;
	}
}

public struct DecelerateTrickInfo
{
	public DecelerateType Type;
    public Vector3 Pos;

	public DecelerateTrickInfo(DecelerateType _type, Vector3 _pos)
	{
		Type = _type;
		Pos = _pos;
	}
}

public struct BounceTrickInfo
{
	public BounceType Type;
	public Vector3 Pos;

	public BounceTrickInfo(BounceType _type, Vector3 _pos)
	{
		Type = _type;
		Pos = _pos;
	}
}

public struct MudTrickInfo
{
	public MudTrpType Type;
	public Vector3 Pos;

	public MudTrickInfo(MudTrpType _type, Vector3 _pos)
	{
		Type = _type;
		Pos = _pos;
	}
}
