using System;
using System.Collections.Generic;

public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
{
	public GameMSG_S2C_ChangeEquipItemFail() : base( 1380 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_ChangeEquipItemFail();
	}
};

public class GameMSG_S2C_OpenBoxResult : GameMsgBase
{
	public GameMSG_S2C_OpenBoxResult() : base( 1378 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_OpenBoxResult();
	}
};

public class GameMSG_S2C_OpenPackageResult : GameMsgBase
{
	public GameMSG_S2C_OpenPackageResult() : base( 1379 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_OpenPackageResult();
	}
};

public class GameMsg_C2S_ChangeEquip : GameMsgBase
{
	public GameMsg_C2S_ChangeEquip() : base( 1352 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_ChangeEquip();
	}
};

public class GameMsg_C2S_InEquip : GameMsgBase
{
	public GameMsg_C2S_InEquip() : base( 1295 )
	{
	}
};

public class GameMsg_C2S_ItemColumn : GameMsgBase
{
	public GameMsg_C2S_ItemColumn() : base( 1305 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_ItemColumn();
	}
};

public class GameMsg_C2S_ItemRemove : GameMsgBase
{
	public GameMsg_C2S_ItemRemove() : base( 1298 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_ItemRemove();
	}
};

public class GameMsg_C2S_OutEquip : GameMsgBase
{
	public GameMsg_C2S_OutEquip() : base( 1296 )
	{
	}
};

public class GameMsg_C2S_SelectClothGroup : GameMsgBase
{
	public GameMsg_C2S_SelectClothGroup() : base( 1409 )
	{
	}
};

public class GameMsg_C2S_UpdateClothGroup : GameMsgBase
{
	public GameMsg_C2S_UpdateClothGroup() : base( 1410 )
	{
	}
};

public class GameMsg_C2S_UpdateClothGroupName : GameMsgBase
{
	public GameMsg_C2S_UpdateClothGroupName() : base( 1411 )
	{
	}
};

public class GameMsg_C2S_UseItem : GameMsgBase
{
	public GameMsg_C2S_UseItem() : base( 1294 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_UseItem();
	}
};

public class GameMsg_S2C_ChangeEquip : GameMsgBase
{
	public GameMsg_S2C_ChangeEquip() : base( 1353 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeEquip();
	}
};

public class GameMsg_S2C_GetClothGroups : GameMsgBase
{
	public GameMsg_S2C_GetClothGroups() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CLOTH_GROUPS )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetClothGroups();
	}
};

public class GameMsg_S2C_ItemColumn : GameMsgBase
{
	public GameMsg_S2C_ItemColumn() : base( 1306 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ItemColumn();
	}
};

public class GameMsg_S2C_RefreshItem : GameMsgBase
{
	public GameMsg_S2C_RefreshItem() : base( 1291 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefreshItem();
	}
};

public class GameMsg_S2C_RefreshItemForOther : GameMsgBase
{
	public GameMsg_S2C_RefreshItemForOther() : base( 1292 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefreshItemForOther();
	}
};

public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
{
	public GameMsg_S2C_SelectClothGroupRes() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_CLOTH_GROUP_RES )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectClothGroupRes();
	}
};

public class GameMsg_S2C_SimulateBoxItem : GameMsgBase
{
	public GameMsg_S2C_SimulateBoxItem() : base( 1373 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SimulateBoxItem();
	}
};

public class GameMsg_S2C_SynExtendItemBinData : GameMsgBase
{
	public GameMsg_S2C_SynExtendItemBinData() : base( 1391 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SynExtendItemBinData();
	}
};

public class GameMsg_S2C_UpdateClothGroupNameRes : GameMsgBase
{
	public GameMsg_S2C_UpdateClothGroupNameRes() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CLOTH_GROUP_NAME_RES )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateClothGroupNameRes();
	}
};

public class GameMsg_S2C_UpdateClothGroupRes : GameMsgBase
{
	public GameMsg_S2C_UpdateClothGroupRes() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CLOTH_GROUP_RES )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateClothGroupRes();
	}
};

public class GameMsg_S2C_UseItemFailed : GameMsgBase
{
	public GameMsg_S2C_UseItemFailed() : base( 1293 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UseItemFailed();
	}
};
