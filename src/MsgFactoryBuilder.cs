/// <summary>
/// Fills MsgFactory's table of message creators. The static BuilderFactory calls
/// MsgFactory.AddProductLine once per message class, passing that class's CreateMsg method group
/// and an integer code; the code is usually a GameMsg member cast to int, and two calls pass bare
/// integers. The class holds no state and its constructor does nothing, so all the work happens
/// through the one static call, and no message object is built here. Calls are grouped by game
/// feature rather than sorted by code, and they register client-to-server codes as well as
/// server-to-client ones. The numbers in the trailing comments are written by hand, and the
/// compiler never checks them.
/// </summary>
public class MsgFactoryBuilder {
    /// <summary>
    /// The constructor sets nothing up, because BuilderFactory is static and reads no instance
    /// state. Creating a MsgFactoryBuilder has no effect on the factory until BuilderFactory itself
    /// is called.
    /// </summary>
    public MsgFactoryBuilder() {
    }

    /// <summary>
    /// Runs every registration in source order and returns nothing. Each call passes CreateMsg
    /// without parentheses, so the method is handed over as a delegate and not invoked. That only
    /// compiles when AddProductLine's parameter is a delegate type whose signature the method fits,
    /// so a creator with the wrong shape is caught at build time. The keys are enum casts, so a
    /// renumbered GameMsg member moves its registration at the next build while the trailing
    /// comments keep their old numbers. Calling this method twice repeats every pair, and
    /// AddProductLine alone decides what a repeated code does.
    /// </summary>
    public static void BuilderFactory() {
        // Account activation and account-creation replies open the list. Their trailing numbers
        // run 272, 274, 270, which shows that the calls are not kept in code order. A new line
        // belongs with its feature group, not in a numeric slot.
        MsgFactory.AddProductLine(GameMsg_S2C_AccountNotActive.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACCOUNT_NOT_ACTIVE); // 272 
        MsgFactory.AddProductLine(GameMsg_S2C_CheckActiveRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHECK_ACTIVE_RES); // 274 
        MsgFactory.AddProductLine(GameMsg_QuickCreateAccountRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUICK_CREATE_ACCOUNT_RES); // 270
        // Achievement replies, listed as 5894, 5891 and 5892 in the trailing comments. They are
        // also out of ascending order inside their group. Each class is tied to exactly one code
        // by its line, so moving a line within the method changes only the order of calls, not
        // which class a code maps to.
        MsgFactory.AddProductLine(GameMsg_S2C_GetAchieveRewardResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ACHIEVE_REWARD_RESULT); // 5894
        MsgFactory.AddProductLine(GameMsg_S2C_AchievementCompleted.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACHIEVEMENT_COMPLETED); // 5891
        MsgFactory.AddProductLine(GameMsg_S2C_GetAchieveList.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ACHIEVE_LIST); // 5892
        // Announcement messages are listed as 1362 and 1363. The type on the next line and its
        // enum member both use the spelling ANNOUCEMENT, so a search for the usual spelling misses
        // that pair.
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateAnnouncement.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_ANNOUNCEMENT); // 1362 
        MsgFactory.AddProductLine(GameMsg_S2C_AnnoucementUpdated.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ANNOUCEMENT_UPDATED); // 1363 
        // Item-award success and failure sit on adjacent codes, 1355 and 1356 per the comments.
        // Each outcome has its own class and its own registration, so adding a new outcome means
        // adding both a class and a line here.
        MsgFactory.AddProductLine(GameMsg_S2C_ItemAwardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ITEM_AWARD_SUC); // 1355
        MsgFactory.AddProductLine(GameMsg_S2C_ItemAwardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ITEM_AWARD_FAIL); // 1356
        // Chat messages are listed as 776 and 778, far below the neighbouring blocks in value.
        // This shows that group placement in the method has nothing to do with the size of the
        // code.
        MsgFactory.AddProductLine(GameMsg_S2C_Chat.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHAT); // 776
        MsgFactory.AddProductLine(GameMsg_S2C_Chat_Private2Self.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHAT_PRIVATE2SELF); // 778
        // Role-creation results (1282 and 1283) and first-payment messages (1357, 1359 and 1360)
        // share this block. Only the enum member on each line sets the key; the blank line after
        // this block has no meaning to the factory.
        MsgFactory.AddProductLine(GameMsg_S2C_CreateRoleSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_ROLE_SUC); // 1282
        MsgFactory.AddProductLine(GameMsg_S2C_CreateRoleFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_ROLE_FAIL); // 1283
        MsgFactory.AddProductLine(GameMsg_S2C_FinishedFirstPayment.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FINISHED_FIRST_PAYMENT); // 1357
        MsgFactory.AddProductLine(GameMsg_S2C_GetFirstPaymentRewardsRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FIRST_PAYMENT_REWARDS_RES); // 1359 
        MsgFactory.AddProductLine(GameMsg_S2C_FirstPaymentStateChange.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FIRST_PAYMENT_STATE_CHANGE); // 1360
        
        MsgFactory.AddProductLine(GameMsg_S2C_AddBlackFriendFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ADD_BLACK_FRIEND_FAIL); // 2319
        MsgFactory.AddProductLine(GameMsg_S2C_FriendApplication.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FRIEND_APPLICATION); // 2316
        MsgFactory.AddProductLine(GameMsg_S2C_SendFriendApplySuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_FRIEND_APPLY_SUC); // 2317
        MsgFactory.AddProductLine(GameMsg_S2C_SendFriendApplyFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_FRIEND_APPLY_FAIL); // 2318
        MsgFactory.AddProductLine(GameMsg_S2C_GetFrindInfoListResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FRIEND_INFO_LIST_RESULT); // 2324
        MsgFactory.AddProductLine(GameMsg_S2C_AcceptApplicationSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACCEPT_APPLICATION_SUC); // 2320
        MsgFactory.AddProductLine(GameMsg_S2C_AcceptApplicationFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACCEPT_APPLICATION_FAIL); // 2321
        // The refuse-application pair is spelled APPLICAION in both type and enum names. Its
        // success code 2322 is registered here, while its failure code 2323 appears three lines
        // later, after the remove-friend pair.
        MsgFactory.AddProductLine(GameMsg_S2C_RefuseApplicaionSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFUSE_APPLICAION_SUC); // 2322
        MsgFactory.AddProductLine(GameMsg_S2C_RemoveFriendSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REMOVE_FRIEND_SUC); // 2325
        MsgFactory.AddProductLine(GameMsg_S2C_RemoveFriendFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REMOVE_FRIEND_FAIL); // 2326
        MsgFactory.AddProductLine(GameMsg_S2C_RefuseApplicaionFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFUSE_APPLICAION_FAIL); // 2323
        MsgFactory.AddProductLine(GameMsg_S2C_AddBlackListSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ADD_BLACK_LIST_SUC); // 2327
        MsgFactory.AddProductLine(GameMsg_S2C_AddBlackListFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ADD_BLACK_LIST_FAIL); // 2328
        MsgFactory.AddProductLine(GameMsg_S2C_RemoveBlackListSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REMOVE_BLACK_LIST_SUC); // 2329
        MsgFactory.AddProductLine(GameMsg_S2C_RemoveBlackListFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REMOVE_BLACK_LIST_FAIL); // 2330
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateFriendInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_FRIEND_INFO); // 2331
        // Find-player result and failure are listed as 2340 and 2341. A separate
        // GameMsg_S2C_FindPlayer with its own member, MSG_SERVER_TO_CLIENT_FIND_PLAYER, is
        // registered near the end of the method. That makes two distinct keys and two distinct
        // creators, so changing one does not affect the other.
        MsgFactory.AddProductLine(GameMsg_S2C_FindPlayerResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FIND_PLAYER_RESULT); // 2340
        MsgFactory.AddProductLine(GameMsg_S2C_FindPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FIND_PLAYER_FAIL); // 2341
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyHasBeenAccepted.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_HAS_BEEN_ACCEPTED); // 2332
        // AskPlayInfo (1308) and the friend-desire pair (4883 and 4884) sit inside the friend
        // block even though their codes belong to other ranges. The grouping follows feature, not
        // code range.
        MsgFactory.AddProductLine(GameMsg_S2C_AskPlayInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ASK_PLAY_INFO); // 1308
        MsgFactory.AddProductLine(GameMsg_S2C_SendFriendDesireSec.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_FRIEND_DESIRE_SEC); // 4883
        MsgFactory.AddProductLine(GameMsg_S2C_SendFriendDesireFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_FRIEND_DESIRE_FAIL); // 4884
        MsgFactory.AddProductLine(GameMsg_S2C_HasBeenRemovedFriend.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_HAS_BEEN_REMOVED_FRIEND); // 2333
        MsgFactory.AddProductLine(GameMsg_S2C_HasBeenRemovedBlackList.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_HAS_BEEN_REMOVED_BLACK_LIST); // 2334
        MsgFactory.AddProductLine(GameMsg_S2C_GetTempListPlayerOnlineInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_TEMP_LIST_PLAYER_ONLINE_INFO_SUC); // 2335
        MsgFactory.AddProductLine(GameMsg_S2C_GetTempListPlayerOnlineInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_TEMP_LIST_PLAYER_ONLINE_INFO_FAIL); // 2336
        MsgFactory.AddProductLine(GameMsg_S2C_GetBlackListOnlineInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_BLACK_LIST_ONLINE_INFO_SUC); // 2337
        // The type GetBlackOnlineInfoFai and the member ..._GET_BLACK_ONLINE_INFO_FAI are both
        // written without the final letter. Searches for "Fail" will not find this line.
        MsgFactory.AddProductLine(GameMsg_S2C_GetBlackOnlineInfoFai.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_BLACK_ONLINE_INFO_FAI); // 2338
        // Gene add, delete and reset take consecutive codes 1327 to 1329 per the trailing
        // comments. All three are registered one after another with no other entries between them.
        MsgFactory.AddProductLine(GameMsg_S2C_AddGene.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ADD_GENE); // 1327
        MsgFactory.AddProductLine(GameMsg_S2C_DelGene.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DEL_GENE); // 1328
        MsgFactory.AddProductLine(GameMsg_S2C_ResetGene.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_RESET_GENE); // 1329
        // The key here is a CLIENT_TO_SERVER member (275), paired with GameMsg_HeartBeatRequest.
        // The table is therefore not limited to messages the server sends. The C2S lines that
        // follow for item use, equipment, item removal and item columns, and later the mail and
        // mall blocks, register client-to-server codes the same way.
        MsgFactory.AddProductLine(GameMsg_HeartBeatRequest.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_HEART_BEAT_REQUEST); // 275
        // Item refresh and use messages are listed as 1291, 1293, 1292 and 1294. The change-equip
        // pair that follows registers the client-to-server form (1352) and the server-to-client
        // form (1353) under separate codes and separate classes. Each direction needs its own
        // line.
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshItem.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_ITEM); // 1291
        MsgFactory.AddProductLine(GameMsg_S2C_UseItemFailed.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_USE_ITEM_FAIL); // 1293
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshItemForOther.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_ITEM_FOR_OTHER); // 1292
        MsgFactory.AddProductLine(GameMsg_C2S_UseItem.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_USE_ITEM); // 1294
        MsgFactory.AddProductLine(GameMsg_C2S_ChangeEquip.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_CHANGE_EQUIP); // 1352
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeEquip.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_EQUIP); // 1353
        MsgFactory.AddProductLine(GameMsg_C2S_ItemRemove.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_ITEM_REMOVE); // 1298
        MsgFactory.AddProductLine(GameMsg_C2S_ItemColumn.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_ITEM_COLUMN); // 1305
        MsgFactory.AddProductLine(GameMsg_S2C_ItemColumn.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ITEM_COLUMN); // 1306
        // Refresh messages for money, points, experience, level and related values are listed as
        // 1315, 1309, 1418, 1316, 1310, 1317 and 1351. These widely spread codes are kept together
        // only because they share a purpose.
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshMoney.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_MONEY); // 1315
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshPt.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_PT); // 1309
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshPtBind.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_PT_BIND); // 1418
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshExp.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_EXP); // 1316
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshChange.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_CHANGE); // 1310
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshLevel.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_LEVEL); // 1317
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshHot.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_HOT); // 1351
        // Room list, room creation, entry failure, match preparation, invitation and password
        // messages are listed as 5124 to 5158. They are not in order; 5129 for the password
        // request comes last, after 5157 and 5158.
        MsgFactory.AddProductLine(GameMsg_S2C_GetRoomListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ROOM_LIST_RES); // 5124
        MsgFactory.AddProductLine(GameMsg_S2C_CreateRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_ROOM_SUC); // 5126
        MsgFactory.AddProductLine(GameMsg_S2C_CreateRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_ROOM_FAIL); // 5127
        MsgFactory.AddProductLine(GameMsg_S2C_EnterRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_ROOM_FAIL); // 5131
        MsgFactory.AddProductLine(GameMsg_S2C_PrepareMatch.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_PREPARE_MATCH); // 5134
        MsgFactory.AddProductLine(GameMsg_S2C_InviteeFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITEE_FAIL); // 5157
        MsgFactory.AddProductLine(GameMsg_S2C_InviteeNotice.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITEE_NOTICE); // 5158
        MsgFactory.AddProductLine(GameMsg_S2C_RoomRequriePwd.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ROOM_REQUIRIE_PWD); // 5129
        // GameMsg_LoginResult has no S2C tag in its type name, unlike most neighbours, yet it is
        // keyed by a SERVER_TO_CLIENT member (258). CreateAccountRes (271) is registered here,
        // apart from the quick-create reply (270) at the top of the method.
        MsgFactory.AddProductLine(GameMsg_LoginResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LOGIN_RESULT); // 258
        MsgFactory.AddProductLine(GameMsg_S2C_CreateAccountRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_ACCOUNT_RES); // 271
        MsgFactory.AddProductLine(GameMsg_S2C_RequireCreateRole.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUIRE_CREATE_ROLE); // 1346
        // Mail messages register each action twice: once for the client-to-server form and once
        // for the server-to-client reply. Going by the trailing comments, every C2S code pairs
        // with an S2C code five higher, for example 4609 with 4614 and 4613 with 4618. The keys
        // come from the enum, so that offset is only what the comments record.
        MsgFactory.AddProductLine(GameMsg_C2S_GetMailBox.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_GET_MAIL_BOX); // 4609
        MsgFactory.AddProductLine(GameMsg_S2C_GetMailBox.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_MAIL_BOX); // 4614
        MsgFactory.AddProductLine(GameMsg_C2S_GetMailInfo.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_GET_MAIL_INFO); // 4610
        MsgFactory.AddProductLine(GameMsg_S2C_GetMailInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_MAIL_INFO); // 4615
        MsgFactory.AddProductLine(GameMsg_C2S_SendMail.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_SEND_MAIL); // 4611
        MsgFactory.AddProductLine(GameMsg_S2C_SendMail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_MAIL); // 4616
        MsgFactory.AddProductLine(GameMsg_C2S_DeleteMail.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_DELETE_MAIL); // 4612
        MsgFactory.AddProductLine(GameMsg_S2C_DeleteMail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DELETE_MAIL); // 4617
        MsgFactory.AddProductLine(GameMsg_C2S_GetMailItem.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_GET_MAIL_ITEM); // 4613
        MsgFactory.AddProductLine(GameMsg_S2C_GetMailItem.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_MAIL_ITEM); // 4618
        // Receive-mail (4619) and unread-mail (4620) have no client-to-server partner in this
        // block. They follow directly after the last request and reply pair.
        MsgFactory.AddProductLine(GameMsg_S2C_ReceiveMail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_RECEIVE_MAIL); // 4619
        MsgFactory.AddProductLine(GameMsg_S2C_UnReadMail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UNREAD_MAIL); // 4620
        // In the mall block, request and reply codes mostly differ by ten in the comments: 4865
        // with 4875, 4866 with 4876, 4867 with 4877 and 4868 with 4878. The all-goods reply (4889)
        // has no C2S line beside it. New pairs should be checked against the enum rather than
        // assumed to follow this step.
        MsgFactory.AddProductLine(GameMsg_C2S_MallGoodsInfo.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_GOODS_INFO); // 4865
        MsgFactory.AddProductLine(GameMsg_S2C_MallGoodsInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_GOODS_INFO); // 4875
        MsgFactory.AddProductLine(GameMsg_S2C_AllMallGoodsInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ALL_MALL_GOODS_INFO); // 4889
        MsgFactory.AddProductLine(GameMsg_C2S_MallSomeGoods.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_SOME_GOODS); // 4866
        MsgFactory.AddProductLine(GameMsg_S2C_MallSomeGoodsResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_SOME_GOODS_RESULT); // 4876
        MsgFactory.AddProductLine(GameMsg_C2S_MallBuy.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_BUY); // 4867
        MsgFactory.AddProductLine(GameMsg_S2C_MallMallBuyResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_MALL_BUY_RESULT); // 4877
        MsgFactory.AddProductLine(GameMsg_C2S_MallSend.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_SEND); // 4868
        MsgFactory.AddProductLine(GameMsg_S2C_MallMallSendResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_MALL_SEND_RESULT); // 4878
        // The renew pair breaks the step of ten: the request is listed as 4873 and the result as
        // 4882, a difference of nine. Each code has to be taken from its own enum member.
        MsgFactory.AddProductLine(GameMsg_C2S_MallRenewItem.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_RENEW_ITEM); // 4873
        MsgFactory.AddProductLine(GameMsg_S2C_MallRenewResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_RENEW_RESULT); // 4882
        MsgFactory.AddProductLine(GameMsg_C2S_MallAskFor.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_ASK_FOR); // 4869
        MsgFactory.AddProductLine(GameMsg_S2C_MallMallAskForResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_MALL_ASK_FOR_RESULT); // 4879
        // BeAskedFor (4881) is a server-only notice. The desire pair that follows is listed as
        // 4870 and 4880, and RemoveDesireItemFail (4872) closes the mall block. The mall-result
        // type names repeat the word Mall (MallMallBuyResult and similar), and their enum members
        // do the same.
        MsgFactory.AddProductLine(GameMsg_S2C_MallMallBeAskedFor.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_MALL_BE_ASKED_FOR); // 4881
        MsgFactory.AddProductLine(GameMsg_C2S_MallDesire.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_DESIRE); // 4870
        MsgFactory.AddProductLine(GameMsg_S2C_MallDesireResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_DESIRE_RESULT); // 4880
        MsgFactory.AddProductLine(GameMsg_S2C_RemoveDesireItemFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REMOVE_DESIRE_ITEM_FAIL); // 4872
        // Role-name (1348) and signature (1350) change replies are registered together. Only the
        // server-to-client side of each is shown in this method.
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleName.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROLE_NAME); // 1348
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeSignature.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_SIGNATURE); // 1350
        // Quest messages are listed as 1543, 1545, 1544, 1542, 1546, 1541 and 1547, covering 1541
        // to 1547 without a gap but in scrambled order. A newer static-data message for quests
        // (1554) is registered much later, so both static-data classes are present at once.
        MsgFactory.AddProductLine(GameMsg_S2C_GetQuestList.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_QUEST_LIST); // 1543
        MsgFactory.AddProductLine(GameMsg_S2C_AcceptQuestResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACCEPT_QUEST_RESULT); // 1545
        MsgFactory.AddProductLine(GameMsg_S2C_GetQuestRewardResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_QUEST_REWARD_RESULT); // 1544
        MsgFactory.AddProductLine(GameMsg_S2C_QuestStateChange.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUEST_STATE_CHANGE); // 1542
        MsgFactory.AddProductLine(GameMsg_S2C_SendQuestStaticBinData.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_QUEST_STATIC_BIN_DATA); // 1546
        MsgFactory.AddProductLine(GameMsg_S2C_AutoPushQuest.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_AUTO_PUSH_QUEST); // 1541
        MsgFactory.AddProductLine(GameMsg_S2C_UnRewardQuest.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UN_REWARD_QUEST); // 1547
        // Room lifecycle messages: prepare (5140), start success and failure (5141 and 5142), end
        // (5144), and quit success and failure (5136 and 5137). These are followed by kick,
        // player-enter and player-quit notices from 5146 to 5148.
        MsgFactory.AddProductLine(GameMsg_S2C_PrepareRoom.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_PREPARE_ROOM); // 5140
        MsgFactory.AddProductLine(GameMsg_S2C_StartRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_START_ROOM_SUC); // 5141
        MsgFactory.AddProductLine(GameMsg_S2C_StartRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_START_ROOM_FAIL); // 5142
        MsgFactory.AddProductLine(GameMsg_S2C_EndRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_END_ROOM_SUC); // 5144
        MsgFactory.AddProductLine(GameMsg_S2C_QuitRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_ROOM_SUC); // 5136
        MsgFactory.AddProductLine(GameMsg_S2C_QuitRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_ROOM_FAIL); // 5137
        MsgFactory.AddProductLine(GameMsg_S2C_KickPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_KICK_PLAYER_FAIL); // 5146
        MsgFactory.AddProductLine(GameMsg_S2C_EnterPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_PLAYER); // 5147
        MsgFactory.AddProductLine(GameMsg_S2C_QuitPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_PLAYER); // 5148
        // The keys on this line and the next use the prefix MSG_SROUP_ instead of MSG_SERVER_. The
        // failure partner on the line after that goes back to MSG_SERVER_. Searches that rely on
        // the usual prefix miss these two entries.
        MsgFactory.AddProductLine(GameMsg_S2C_QuitMany.CreateMsg, (int)GameMsg.MSG_SROUP_SERVER_TO_CLIENT_QUIT_MANY); // 5149
        MsgFactory.AddProductLine(GameMsg_S2C_GetInviteeListSuc.CreateMsg, (int)GameMsg.MSG_SROUP_SERVER_TO_CLIENT_GET_INVITEE_LIST_SUC); // 5151
        MsgFactory.AddProductLine(GameMsg_S2C_GetInviteeListFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_INVITEE_LIST_FAIL); // 5152
        MsgFactory.AddProductLine(GameMsg_S2C_InvitePlayerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITE_PLAYER_SUC); // 5154
        MsgFactory.AddProductLine(GameMsg_S2C_InvitePlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITE_PLAYER_FAIL); // 5155
        // Room position, room info, music, role room type and role room state changes each come as
        // a success and failure pair on consecutive codes. Per the comments these are 5162 and
        // 5163, 5165 and 5166, 5168 and 5169, 5171 and 5172, and 5174 and 5175, and each pair is
        // registered success first.
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomPosStateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROOM_POS_STATE_SUC); // 5162
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomPosStateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROOM_POS_STATE_FAIL); // 5163
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROOM_INFO_SUC); // 5165
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROOM_INFO_FAIL); // 5166
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeMusicInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_MUSIC_INFO_SUC); // 5168
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeMusicInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_MUSIC_INFO_FAIL); // 5169
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomTypeSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROLE_ROOM_TYPE_SUC); // 5171
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomTypeFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROLE_ROOM_TYPE_FAIL); // 5172
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomStateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROLE_ROOM_STATE_SUC); // 5174
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomStateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROLE_ROOM_STATE_FAIL); // 5175
        MsgFactory.AddProductLine(GameMsg_S2C_SyncRoundMark.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_ROUND_MARK); // 5177
        MsgFactory.AddProductLine(GameMsg_S2C_SyncEffectState.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_EFFECT_STATE); // 5183
        // For promoting the room owner, the success line is listed as 5181 and the failure line as
        // 5180. The success code is the higher one here, so the success-first-and-lower pattern of
        // the lines above cannot be relied on.
        MsgFactory.AddProductLine(GameMsg_S2C_PromoteRoomOwnerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_PROMOTE_ROOM_OWNER_SUC); // 5181
        MsgFactory.AddProductLine(GameMsg_S2C_PromoteRoomOwnerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_PROMOTE_ROOM_OWNER_FAIL); // 5180
        MsgFactory.AddProductLine(GameMsg_S2C_LoadingStartRoomProgress.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LOADING_START_ROOM_PROGRESS); // 5185


        // Check-in messages are listed as 6405, 6406 and 6408, followed by recheck at 6407. The
        // group closes the room section after two blank lines, which carry no meaning for the
        // factory.
        MsgFactory.AddProductLine(GameMsg_S2C_GetCheckInInfoResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CHECK_IN_INFO_RESULT); // 6405
        MsgFactory.AddProductLine(GameMsg_S2C_CheckResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHECK_RESULT); // 6406
        MsgFactory.AddProductLine(GameMsg_S2C_GetCheckInRewardResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CHECK_IN_REWARD_RESULT); // 6408
        MsgFactory.AddProductLine(GameMsg_S2C_RecheckResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_RECHECK_RESULT); // 6407

        // The game-servers reply (279) uses a type with a GameMsg_Account_ prefix. It is keyed by
        // an ordinary SERVER_TO_CLIENT member like the rest, and the switch-line reply (1285) sits
        // beside it.
        MsgFactory.AddProductLine(GameMsg_Account_S2C_GetGameServersInfoRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_GAME_SERVERS_INFO_RES); // 279
        MsgFactory.AddProductLine(GameMsg_S2C_SwitchLineRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SWITCH_LINE_RES); // 1285

        // VIP reward and info messages are listed as 6153 to 6156. The type names switch between
        // GameMsg_ and GameMSG_. The class on the fourth line is called LevelUpReward, while its
        // member names a level-up VIP reward result, so it is easiest to trace this group by enum
        // member.
        MsgFactory.AddProductLine(GameMsg_S2C_GetDailyVIPRewardResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_DAILY_VIP_REWARD_RESULT);//6153
        MsgFactory.AddProductLine(GameMsg_S2C_GetYearVIPReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_YEAR_VIP_REWARD_RESULT);//6154
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateVIPInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_VIP_INFO);//6155
        MsgFactory.AddProductLine(GameMSG_S2C_LevelUpReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LEVEL_UP_VIP_REWARD_RESULT);//6156

        // VIP experience reward (6158) and role VIP info change (6159) are registered after a
        // blank line. Both types use the GameMSG_ spelling.
        MsgFactory.AddProductLine(GameMSG_S2C_GetVIPExpRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_VIP_EXP_REWARD_SUC);//6158
        MsgFactory.AddProductLine(GameMSG_S2C_NotifyRoleVIPInfoChanged.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_ROLE_VIP_INFO_CHANGED);//6159

        // A second quest static-data class is keyed at 1554, separate from the one registered
        // earlier at 1546. The two mall "be asked" types after it are written in capitals. Their
        // members spell the same words two ways: MALL_BE_ASKED_SEND for the request and
        // MALL_BEASKED_SEND_RESULT for the reply.
        MsgFactory.AddProductLine(GameMsg_S2C_SendQuestNewStaticBinData.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_QUEST_NEW_STATIC_BIN_DATA); // 1554
        MsgFactory.AddProductLine(GameMSG_C2S_MALL_BEASKED_SEND.CreateMsg, (int)GameMsg.MSG_CLIENT_TO_SERVER_MALL_BE_ASKED_SEND); // 4885
        MsgFactory.AddProductLine(GameMSG_S2C_MALL_BEASKED_SENDRESULT.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_MALL_BEASKED_SEND_RESULT); // 4886

        // Mall entry (4888) is followed by online-time rewards, extra-experience activity state,
        // level-up reward info and gift messages. Their listed codes run from 6657 to 6668 but are
        // registered out of order.
        MsgFactory.AddProductLine(GameMsg_S2C_EnterMallRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_MALL_RES); // 4888
        MsgFactory.AddProductLine(GameMsg_S2C_InTimeOnlineReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_IN_TIME_ONLINE_REWARD); // 6657
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateExtraExpActivityState.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_EXTRA_EXP_ACTIVITY_STATE); // 6663
        MsgFactory.AddProductLine(GameMsg_S2C_GetOnlineRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ONLINE_REWARD_SUC); // 6659
        MsgFactory.AddProductLine(GameMsg_S2C_GetOnlineRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ONLINE_REWARD_FAIL); // 6660
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateOnlineRewardInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_ONLINE_REWARD_INFO); // 6668
        MsgFactory.AddProductLine(GameMsg_S2C_LevelUpRewardInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LEVELUP_REWARD_INFO); // 6661
        // Send-gift (6664) and update-gift (6665) use enum members like their neighbours. On the
        // first line, the extra space inside the cast makes no difference to the key.
        MsgFactory.AddProductLine(GameMsg_S2C_SendGift.CreateMsg,(int) GameMsg.MSG_SERVER_TO_CLIENT_SEND_GIFT);//6664
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateGiftInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_GIFT_INFO);//6665
        // This key is the literal 6667 rather than a GameMsg member. If the enum is renumbered,
        // this registration stays put, and a search for usages of any GameMsg member will not find
        // it. The number has to be kept in line by hand with whatever code the matching message is
        // sent under.
        MsgFactory.AddProductLine(GameMsg_S2C_GetGiftResult.CreateMsg, 6667);

        MsgFactory.AddProductLine(GameMsg_S2C_CompleteTeachGuideSec.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_COMPLETE_TEACH_GUIDE_SEC); // 1366
        MsgFactory.AddProductLine(GameMsg_S2C_CompleteProcGuideSec.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_COMPLETE_PROC_GUIDE_SEC); // 1368
        MsgFactory.AddProductLine(GameMSG_S2C_SendPlayerSetting.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_PLAYER_SETTING); // 1369
        MsgFactory.AddProductLine(GameMSG_S2C_OptionSettingSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_OPTION_SETTING_SUC); // 1371
        MsgFactory.AddProductLine(GameMSG_S2C_OptionSettingFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_OPTION_SETTING_FAIL); // 1372
        MsgFactory.AddProductLine(GameMsg_S2C_SimulateBoxItem.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SIMULATE_BOX_ITEM); // 1373
        // The dance-group block registers creation, membership, leadership, dismissal, titles,
        // colours, badges, profile, announcements and member updates. In the comments these run
        // from 6942 to 6972 in order, which is the longest ascending run in the method.
        MsgFactory.AddProductLine(GameMsg_S2C_CreateDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_DANCEGROUP_RESULT); // 6942
        MsgFactory.AddProductLine(GameMsg_S2C_RequestEnterDanceGroupResult.CreateMsg , (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_ENTER_DANCEGROUP_RESULT); // 6943
        MsgFactory.AddProductLine(GameMsg_S2C_CancelRequestEnterDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CANCEL_REQUEST_ENTER_DANCEGROUP_RESULT); // 6944
        MsgFactory.AddProductLine(GameMsg_S2C_EnterDanceGroupSuccess.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_DANCEGROUP_SUCCESS); // 6945 
        MsgFactory.AddProductLine(GameMsg_S2C_GetDanceGroupInfoResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_DANCEGROUP_INFO_RESULT); // 6946
        MsgFactory.AddProductLine(GameMsg_S2C_SendDanceGroupInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_DANCEGROUP_INFO); // 6947 
        MsgFactory.AddProductLine(GameMsg_S2C_SendSimpleDanceGroupInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_SIMPLE_DANCEGROUP_INFO); // 6948
        MsgFactory.AddProductLine(GameMsg_S2C_SendDanceGroupInfoList.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_DANCEGROUP_INFO_LIST); // 6949
        MsgFactory.AddProductLine(GameMsg_S2C_ExitDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_EXIT_DANCEGROUP_RESULT); // 6950
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupLeaderResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_DANCEGROUP_LEADER_RESULT); // 6951
        MsgFactory.AddProductLine(GameMsg_S2C_DismissDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DISMISS_DANCEGROUP_RESULT); // 6952
        MsgFactory.AddProductLine(GameMsg_S2C_CancelDismissDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CANCEL_DISMISS_DANCEGROUP_RESULT); // 6953
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupTitleResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_DANCEGROUP_TITLE_RESULT); // 6954
        MsgFactory.AddProductLine(GameMsg_S2C_KickOutDanceGroupMemberResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_KICKOUT_DANCEGROUP_MEMBER_RESULT); // 6955
        MsgFactory.AddProductLine(GameMsg_S2C_KickedOutDanceGroup.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_KICKEDOUT_DANCEGROUP); // 6956
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupColorResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_COLOR_RESULT); // 6957
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupBadgeResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_BADGE_RESULT); // 6958
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupTitleNameResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_TITLENAME_RESULT); // 6959
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupProfileResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_PROFILE_RESULT); // 6960
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupAnnouncementResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_ANNOUNCEMENT_RESULT); // 6961
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupRemoved.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_REMOVED); // 6962
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupBaseInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_BASE_INFO); // 6963
        MsgFactory.AddProductLine(GameMsg_S2C_AddDanceGroupMember.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ADD_DANCEGROUP_MEMBER); // 6964
        // The extra parentheses around the enum member do not change the cast or the value. The
        // key is the same as it would be without them.
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupMember.CreateMsg, (int)(GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_MEMBER)); // 6965
        MsgFactory.AddProductLine(GameMsg_S2C_RemoveDanceGroupMember.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REMOVE_DANCEGROUP_MEMBER); // 6966
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyRequestEnterDanceGroup.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_REQUEST_ENTER_DANCEGROUP); // 6967
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyRemoveRequestEnter.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_REMOVE_REQUEST_ENTER); // 6968
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupName.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_DANCEGROUP_NAME); // 6969
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupMemberInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_DANCEGROUP_MEMBER_INFO); // 6970
        MsgFactory.AddProductLine(GameMsg_S2C_ReplyRequestEnterDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REPLY_REQUEST_ENTER_DANCEGROUP_RESULT); // 6971
        MsgFactory.AddProductLine(GameMsg_S2C_ReplyRequestListEnterDanceGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_LIST_ENTER_DANCEGROUP_RESULT); // 6972
        // Contribution, group upgrade and group rename results are listed as 6991, 6992 and 6994.
        // Announce and profile updates at 6995 and 6996 follow.
        MsgFactory.AddProductLine(GameMsg_S2C_RequestContributeResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_CONTRIBUTE_RESULT); // 6991
        MsgFactory.AddProductLine(GameMsg_S2C_RequestUpgradeGroupResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_UPGRADE_GROUP_RESULT); // 6992
        MsgFactory.AddProductLine(GameMsg_S2C_RequestChangeDanceGroupNameResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_CHANGE_DANCEGROUP_NAME_RESULT); // 6994
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupAnnounce.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_ANNOUNCE); // 6995
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupProfile.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_DANCEGROUP_PROFILE); // 6996
        // The three badge (Tuanhui) results, listed as 6973 to 6975, are placed after 6996. The
        // dance-group codes are therefore split across the block rather than kept in ascending
        // order.
        MsgFactory.AddProductLine(GameMsg_S2C_SelectDanceGroupTuanhuiResult.CreateMsg,(int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_DANCEGROUP_TUANHUI_RESULT);//6973
        MsgFactory.AddProductLine(GameMsg_S2C_UnlockDanceGroupTuanhuiResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UNLOCK_DANCEGROUP_TUANHUI_RESULT);//6974
        MsgFactory.AddProductLine(GameMsg_S2C_SaveDanceGroupTuanhuiResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SAVE_DANCEGROUP_TUANHUI_RESULT);//6975
        // The activity and shop entries are listed from 6976 to 6988. The add-power result type is
        // spelled GameMg_ on the next line. Two members are spelled RECRODS, the same way in both
        // type and enum, so searches need that spelling.
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarGetInfoResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_GETINFO_RESULT);//6976
        MsgFactory.AddProductLine(GameMg_S2C_DanceGroupActivityAddPowerResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_ACTIVITY_ADDPOWER_RESULT);//6978
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_ADDPOWERMCOIN2MONEY_RESULT);//6979
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarAddPowerNotify.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_ADDPOWER_NOTIFY);//6980
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarOpenPacketResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_OPENPACKET_RESULT);//6981
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityReset.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_ACTIVITY_RESET);//6982
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupShopGetInfoResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_SHOP_GETINFO_RESULT);//6983
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupShopExchangeResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_SHOP_EXCHANGE_RESULT);//6984
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupGetRecrodsResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_GET_RECRODS);//6985
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupAddRecrodsNotify.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_ADD_RECRODS_NOTIFY);//6986
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupChangeDayNotify.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_CHANGE_DAY_NOTIFY);//6987
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupBeRefuseRefresh.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_BE_REFUSE_REFRESH);//6988

        // Activity-list, cumulative recharge, item exchange and festival messages are listed from
        // 6670 to 6698. Extra-activity info (6717) is registered in the middle of them, so the
        // codes are again not ascending.
        MsgFactory.AddProductLine(GameMsg_S2C_GetAllActivitiesInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ALL_ACTIVITIES_INFO_SUC); // 6670
        MsgFactory.AddProductLine(GameMsg_S2C_GetAllActivitiesInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ALL_ACTIVITIES_INFO_FAIL); // 6671
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateCumulativeActivityState.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CUMULATIVE_ACTIVITY_STATE); // 6672
        MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeRechargeRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CUMULATIVE_RECHARGE_REWARD_SUC); // 6675
        MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeRechargeRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CUMULATIVE_RECHARGE_REWARD_FAIL); // 6676
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateCumulativeRechargeNum.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CUMULATIVE_RECHARGE_NUM); // 6673
        MsgFactory.AddProductLine(GameMsg_S2C_ExchangeItemSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_EXCHANGE_ITEM_SUC); // 6678
        MsgFactory.AddProductLine(GameMsg_S2C_ExchangeItemFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_EXCHANGE_ITEM_FAIL); // 6679
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalFreeGiftInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_FREE_GIFT_INFO_SUC); // 6681
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalWishInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_WISH_INFO_SUC); // 6683
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalBlessInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_BLESS_INFO_SUC); // 6685
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalGiftSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_GIFT_SUC); // 6687
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalGiftFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_GIFT_FAIL); // 6688
        MsgFactory.AddProductLine(GameMsg_S2C_FestivalWishSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FESTIVAL_WISH_SUC); // 6690
        MsgFactory.AddProductLine(GameMsg_S2C_FestivalWishFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FESTIVAL_WISH_FAIL); // 6691
        MsgFactory.AddProductLine(GameMsg_S2C_GetExtraActivityInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_EXTRA_ACTIVITY_INFO_SUC); // 6717
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalBlessRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_BLESS_REWARD_SUC); // 6693
        MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalBlessRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FESTIVAL_BLESS_REWARD_FAIL); // 6694
        MsgFactory.AddProductLine(GameMsg_S2C_BlessFriendSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BLESS_FRIEND_SUC); // 6696
        MsgFactory.AddProductLine(GameMsg_S2C_BlessFriendFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BLESS_FRIEND_FAIL); // 6697
        MsgFactory.AddProductLine(GameMsg_S2C_GetBlessFromFriend.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_BLESS_FROM_FRIEND); // 6698

        // Couple messages cover apply, accept, separate, divorce, intimacy, title, name and love
        // declaration, listed from 5378 to 5403. In most cases a success and failure pair is
        // followed by a notice for the other player.
        MsgFactory.AddProductLine(GameMsg_S2C_SendCoupleApplySuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_COUPLE_APPLY_SUC); // 5378
        MsgFactory.AddProductLine(GameMsg_S2C_SendCoupleApplyFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_COUPLE_APPLY_FAIL); // 5379
        MsgFactory.AddProductLine(GameMsg_S2C_GetCoupleApply.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_COUPLE_APPLY); // 5380
        MsgFactory.AddProductLine(GameMsg_S2C_AcceptCoupleRequestSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACCEPT_COUPLE_REQUEST_SUC); // 5382
        MsgFactory.AddProductLine(GameMsg_S2C_AcceptCoupleRequestFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACCEPT_COUPLE_REQUEST_FAIL); // 5383
        MsgFactory.AddProductLine(GameMsg_S2C_GetCoupleReply.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_COUPLE_REPLY); // 5385
        MsgFactory.AddProductLine(GameMsg_S2C_RequestSeparateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_SEPARATE_SUC); // 5387
        MsgFactory.AddProductLine(GameMsg_S2C_RequestSeparateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_SEPARATE_FAIL); // 5388
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyBeSeparated.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_BE_SEPARATED); // 5389
        MsgFactory.AddProductLine(GameMsg_S2C_RequestDivorceSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_DIVORCE_SUC); // 5394
        MsgFactory.AddProductLine(GameMsg_S2C_RequestDivorceFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_DIVORCE_FAIL); // 5395
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyBeDivorced.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_BE_DIVORCED); // 5396
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoupleIntimacy.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_COUPLE_INTIMACY); // 5397
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoupleTitle.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_COUPLE_TITLE); // 5398
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoupleName.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_COUPLE_NAME); // 5399
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeLoveDeclarationSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_LOVE_DECLARATION_SUC); // 5401
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeLoveDeclarationFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_LOVE_DECLARATION_FAIL); // 5402
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeLoveDeclaration.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_CHANGE_LOVE_DECLARATION); // 5403

        MsgFactory.AddProductLine(GameMsg_S2C_RequestWeddingRoomListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_WEDDING_ROOM_LIST_RES); // 5405
        MsgFactory.AddProductLine(GameMsg_S2C_RequestCreateWeddingRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_CREATE_WEDDING_ROOM_FAIL); // 5407
        MsgFactory.AddProductLine(GameMsg_S2C_TryEnterWeddingRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_TRY_ENTER_WEDDING_ROOM_FAIL); // 5409
        MsgFactory.AddProductLine(GameMsg_S2C_EnterWeddingRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_WEDDING_ROOM_SUC); // 5411
        MsgFactory.AddProductLine(GameMsg_S2C_EnterWeddingRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_WEDDING_ROOM_FAIL); // 5412
        MsgFactory.AddProductLine(GameMsg_S2C_RequestStartWeddingFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_START_WEDDING_FAIL); // 5391
        MsgFactory.AddProductLine(GameMsg_S2C_AutoStartWeddingFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_AUTO_START_WEDDING_FAIL); // 5428
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyWeddingStart.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_WEDDING_START); // 5392
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyWeddingPerpare.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_WEDDING_PERPARE); // 5427
        MsgFactory.AddProductLine(GameMsg_S2C_QuitWeddingRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_WEDDING_ROOM_SUC); // 5416
        MsgFactory.AddProductLine(GameMsg_S2C_QuitWeddingRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_WEDDING_ROOM_FAIL); // 5417
        MsgFactory.AddProductLine(GameMsg_S2C_EnterWeddingPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_WEDDING_PLAYER); // 5418
        MsgFactory.AddProductLine(GameMsg_S2C_QuitWeddingPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_WEDDING_PLAYER); // 5419
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeWeddingRoomPwdSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_WEDDING_ROOM_PWD_SUC); // 5421
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeWeddingRoomPwdFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_WEDDING_ROOM_PWD_FAIL); // 5422
        MsgFactory.AddProductLine(GameMsg_S2C_SetWeddingPlayerTypeSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SET_WEDDING_PLAYER_TYPE_SUC); // 5424
        MsgFactory.AddProductLine(GameMsg_S2C_SetWeddingPlayerTypeFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SET_WEDDING_PLAYER_TYPE_FAIL); // 5425
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeWeddingPlayerType.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_CHANGE_WEDDING_PLAYER_TYPE); // 5426
        MsgFactory.AddProductLine(GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_ENTER_MY_OWN_WEDDING_ROOM_FAIL); // 5414
        MsgFactory.AddProductLine(GameMsg_S2C_KickWeddingPlayerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_KICK_WEDDING_PLAYER_SUC); // 5430
        MsgFactory.AddProductLine(GameMsg_S2C_KickWeddingPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_KICK_WEDDING_PLAYER_FAIL); // 5431
        MsgFactory.AddProductLine(GameMsg_S2C_WeddingRoomStateChanged.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_WEDDING_ROOM_STATE_CHANGED); // 5432

        // Player movement (1375 and 1377), box and package opening (1378 and 1379) and the
        // start-room reward (5186) share a small group. The two open-result types use the GameMSG_
        // prefix.
        MsgFactory.AddProductLine(GameMsg_S2C_PlayerMoveTo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_PLAYER_MOVE_TO);//1375
        MsgFactory.AddProductLine(GameMsg_S2C_PlayerMoveType.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_PLAYER_MOVE_TYPE);//1377
        MsgFactory.AddProductLine(GameMSG_S2C_OpenBoxResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_OPENBOX_RESULT);//1378
        MsgFactory.AddProductLine(GameMSG_S2C_OpenPackageResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_OPENPACKAGE_RESULT);//1379
        MsgFactory.AddProductLine(GameMsg_S2C_RoomReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STARTROOM_REWARD);//5186

        // Change-equip-item failure (1380) is registered by itself. It sits far from the
        // change-equip pair near the top of the method.
        MsgFactory.AddProductLine(GameMSG_S2C_ChangeEquipItemFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_EQUIP_ITEM_FAIL);//1380

        // Studio create, close, enter and quit messages are listed from 7170 to 7182. Entry and
        // quit notices for other players take their own codes beside the success and failure
        // codes.
        MsgFactory.AddProductLine(GameMsg_S2C_CreateStudioFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_STUDIO_FAIL);//7170
        MsgFactory.AddProductLine(GameMsg_S2C_CloseStudioFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CLOSE_STUDIO_FAIL);//7172
        MsgFactory.AddProductLine(GameMsg_S2C_TryEnterMyStudioFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_TRY_ENTER_MY_STUDIO_FAIL);//7174
        MsgFactory.AddProductLine(GameMsg_S2C_EnterStudioSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_STUDIO_SUC);//7176
        MsgFactory.AddProductLine(GameMsg_S2C_EnterStudioPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_STUDIO_PLAYER);//7178
        MsgFactory.AddProductLine(GameMsg_S2C_QuitStudioSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_STUDIO_SUC);//7180
        MsgFactory.AddProductLine(GameMsg_S2C_QuitStudioFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_STUDIO_FAIL);//7181
        MsgFactory.AddProductLine(GameMsg_S2C_QuitStudioPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_STUDIO_PLAYER);//7182

        // Studio invitation, kick, player state, studio state, movement, curtain, info and renewal
        // messages are listed from 7184 to 7215. Most of them come as a success and failure pair
        // followed by a notice, for example 7201, 7202 and 7203 for movement.
        MsgFactory.AddProductLine(GameMsg_S2C_InviteStudioPlayerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITE_STUDIO_PLAYER_SUC);//7184
        MsgFactory.AddProductLine(GameMsg_S2C_InviteStudioPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITE_STUDIO_PLAYER_FAIL);//7185
        MsgFactory.AddProductLine(GameMsg_S2C_InviteeStudioNotice.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITEE_STUDIO_NOTICE);//7186
        MsgFactory.AddProductLine(GameMsg_S2C_InviteeStudioResponseFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITEE_STUDIO_RESPONSE_FAIL);//7188
        MsgFactory.AddProductLine(GameMsg_S2C_StudioKickOutPlayerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_KICK_OUT_PLAYER_SUC);//7190
        MsgFactory.AddProductLine(GameMsg_S2C_StudioKickOutPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_KICK_OUT_PLAYER_FAIL);//7191
        MsgFactory.AddProductLine(GameMsg_S2C_StudioChangePlayerStateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_CHANGE_PLAYER_STATE_SUC);//7193
        MsgFactory.AddProductLine(GameMsg_S2C_StudioChangePlayerStateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_CHANGE_PLAYER_STATE_FAIL);//7194
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyStudioPlayerState.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_STUDIO_PLAYER_STATE);//7195
        MsgFactory.AddProductLine(GameMsg_S2C_StudioChangeStateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_CHANGE_STATE_SUC);//7197
        MsgFactory.AddProductLine(GameMsg_S2C_StudioChangeStateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_CHANGE_STATE_FAIL);//7198
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeStudioState.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_CHANGE_STUDIO_STATE);//7199
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeMovementSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_MOVEMENT_SUC);//7201
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeMovementFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_MOVEMENT_FAIL);//7202
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeMovement.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_CHANGE_MOVEMENT);//7203
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeCurtainSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_CURTAIN_SUC);//7205
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeCurtainFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_CURTAIN_FAIL);//7206
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeCurtain.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_CHANGE_CURTAIN);//7207
        MsgFactory.AddProductLine(GameMsg_S2C_NotifyStudioSoonClose.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NOTIFY_STUDIO_SOON_CLOSE);//7208
        MsgFactory.AddProductLine(GameMsg_S2C_GetMyStudioInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_MY_STUDIO_INFO_SUC);//7210
        MsgFactory.AddProductLine(GameMsg_S2C_GetMyStudioInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_MY_STUDIO_INFO_FAIL);//7211
        MsgFactory.AddProductLine(GameMsg_S2C_StudioClosedNotification.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_CLOSED_NOTIFICATION);//7212
        MsgFactory.AddProductLine(GameMsg_S2C_StudioRenewSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_RENEW_SUC);//7214
        MsgFactory.AddProductLine(GameMsg_S2C_StudioRenewFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_STUDIO_RENEW_FAIL);//7215

        // Luck-draw and luck-exchange sync and results are listed from 1382 to 1390. The failure
        // member for the exchange is spelled DOLUCKEXCAHNGE, unlike its success partner.
        MsgFactory.AddProductLine(GameMsg_S2C_SyncLuckDrawRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_LUCKDRAW_RES); // 1382
        MsgFactory.AddProductLine(GameMsg_S2C_SyncLuckExchangeRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_LUCKEXCHANGE_RES); // 1387
        MsgFactory.AddProductLine(GameMsg_S2C_DoLuckDrawSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DOLUCKDRAW_SUC); // 1384
        MsgFactory.AddProductLine(GameMsg_S2C_DoLuckDrawFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DOLUCKDRAW_FAIL); // 1385
        MsgFactory.AddProductLine(GameMsg_S2C_DoLuckExchangeSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DOLUCKEXCHANGE_SUC); // 1389
        MsgFactory.AddProductLine(GameMsg_S2C_DoLuckExchangeFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DOLUCKEXCAHNGE_FAIL); // 1390

        // Puzzle sync (6699) and fill success and failure (6701 and 6702) are registered together.
        // The extended-item data message (1391) follows alone.
        MsgFactory.AddProductLine(GameMsg_S2C_SyncPuzzleData.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_PUZZLE_DATA); // 6699
        MsgFactory.AddProductLine(GameMsg_S2C_FillPuzzleSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FILL_PUZZLE_SUC); // 6701
        MsgFactory.AddProductLine(GameMsg_S2C_FillPuzzleFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FILL_PUZZLE_FAIL); // 6702

        MsgFactory.AddProductLine(GameMsg_S2C_SynExtendItemBinData.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYN_EXTENDITEMBINDATA);//1391

        // Team-mode switching and team joining come in success and failure pairs listed as 5188
        // and 5189, and 5191 and 5192. The role-level and whole-room team info updates are listed
        // as 5193 and 5194.
        MsgFactory.AddProductLine(GameMsg_S2C_SwitchRoomTeamModeSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SWITCH_ROOM_TEAMMODE_SUC); // 5188
        MsgFactory.AddProductLine(GameMsg_S2C_SwitchRoomTeamModeFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SWITCH_ROOM_TEAMMODE_FAIL); // 5189
        MsgFactory.AddProductLine(GameMsg_S2C_JoinRoomTeamSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_JOIN_ROOM_TEAM_SUC); // 5191
        MsgFactory.AddProductLine(GameMsg_S2C_JoinRoomTeamFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_JOIN_ROOM_TEAM_FAIL); // 5192
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateRoleRoomTeamInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_ROLE_ROOM_TEAM_INFO); // 5193
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateWholeRoomTeamInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_WHOLE_ROOM_TEAM_INFO); // 5194

        // No line in the amusement-room block carries a trailing number. The enum members alone
        // record these codes. The last type, AmusementEventNotic, and its member are both written
        // without the final e.
        MsgFactory.AddProductLine(GameMsg_S2C_RequestAmusementRoomListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_AMUSEMENT_ROOM_LIST_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestCreateAmusementRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_CREATE_AMUSEMENT_ROOM_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestCreateAmusementRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_CREATE_AMUSEMENT_ROOM_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestAmusementRoomPwd.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_AMUSEMENT_ROOM_PASSWORD);
        MsgFactory.AddProductLine(GameMsg_S2C_EnterAmusementRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_AMUSEMENT_ROOM_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_QuitAmusementRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_AMUSEMENT_ROOM_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_QuitAmusementRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_AMUSEMENT_ROOM_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_EnterAmusementPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_AMUSEMENT_PLAYER);
        MsgFactory.AddProductLine(GameMsg_S2C_QuitAmusementPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_AMUSEMENT_PLAYER);
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_AMUSEMENT_ROOM_INFO_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_AMUSEMENT_ROOM_INFO_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_KickAmusementPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_KICK_AMUSEMENT_PLAYER_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomHostSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_AMUSEMENT_ROOM_HOST_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomHostFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_AMUSEMENT_ROOM_HOST_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_InviteAmusementPlayerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITE_AMUSEMENT_PLAYER_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_InviteAmusementPlayerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_INVITE_AMUSEMENT_PLAYER_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_AmusementInviteNotice.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_AMUSEMENT_INVITE_NOTICE);
        MsgFactory.AddProductLine(GameMsg_S2C_AmusementInviteResponseFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_AMUSEMENT_INVITE_RESPONSE_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_DoAmusementActionFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DO_AMUSEMENT_ACTION_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_DoAmusementActionSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DO_AMUSEMENT_ACTION_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_AmusementEventNotic.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_AMUSEMENT_EVENT_NOTIC);

        // Invitation-code binding, inviter info and inviter reward results are listed from 6704 to
        // 6711. The installer-upgrade type is spelled UpgradeInstanller, while its member reads
        // UPGRADE_INSTALLER.
        MsgFactory.AddProductLine(GameMsg_S2C_BindInvitationCodeSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BIND_INVITATION_CODE_SUC); // 6704
        MsgFactory.AddProductLine(GameMsg_S2C_BindInvitationCodeFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BIND_INVITATION_CODE_FAIL); // 6705
        MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterInfoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_INVITATION_INVITER_INFO_SUC); // 6707
        MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_INVITATION_INVITER_INFO_FAIL); // 6708
        MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_INVITATION_INVITER_REWARD_SUC); // 6710
        MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_INVITATION_INVITER_REWARD_FAIL); // 6711
        MsgFactory.AddProductLine(GameMsg_S2C_UpgradeInstanller.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPGRADE_INSTALLER);//6662
        // The blacklist message (2339) and a dance-group info message (6997) are registered here,
        // away from their feature blocks. They are followed by the fresher reward results listed
        // from 6713 to 6715.
        MsgFactory.AddProductLine(GameMsg_S2C_BlackList.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BLACK_LIST);//2339
        MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCEGROUP_INFO);//6997
        MsgFactory.AddProductLine(GameMsg_S2C_GetFresherRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FRESHER_REWARD_SUC);//6713
        MsgFactory.AddProductLine(GameMsg_S2C_GetFresherRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FRESHER_REWARD_FAIL);//6714
        MsgFactory.AddProductLine(GameMsg_S2C_GetFresherAllSignReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FRESHER_ALLSIGN_REWARD);//6715

        // Live-room lobby, room, dancer, vote and score messages. Several lines here have no
        // trailing number, so the comments cannot be used to check this block's codes.
        MsgFactory.AddProductLine(GameMsg_S2C_EnterLiveLobbyRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_LIVE_LOBBY_RES);//7682
        MsgFactory.AddProductLine(GameMsg_S2C_GetLiveRoomListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LIVE_ROOM_LIST_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_CreateLiveRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_LIVE_ROOM_SUC);//7687
        MsgFactory.AddProductLine(GameMsg_S2C_CreateLiveRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CREATE_LIVE_ROOM_FAIL);//7688
        MsgFactory.AddProductLine(GameMsg_S2C_EnterLiveRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_LIVE_ROOM_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_LiveRoomEnterPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LIVE_ROOM_ENTER_PLAYER);//7691
        MsgFactory.AddProductLine(GameMsg_S2C_LiveRoomEnterAudience.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LIVE_ROOM_ENTER_AUDIENCE);//7692
        MsgFactory.AddProductLine(GameMsg_S2C_QuitLiveRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_LIVE_ROOM_SUC);//7694
        MsgFactory.AddProductLine(GameMsg_S2C_QuitLiveRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_QUIT_LIVE_ROOM_FAIL);//7695
        MsgFactory.AddProductLine(GameMsg_S2C_CloseLiveRoomSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CLOSE_LIVE_ROOM_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_CloseLiveRoomFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CLOSE_LIVE_ROOM_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_SetDefaultClothStateRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SET_DEFAULT_CLOTH_STATE_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_GetLiveRoomScoreListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LIVE_ROOM_SCORE_LIST_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateLiveRoomDancerSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_LIVE_ROOM_DANCER_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateLiveRoomDancerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_LIVE_ROOM_DANCER_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_SetDancerToAudienceFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SET_DANCER_TO_AUDIENCE_FAIL);//7707
        MsgFactory.AddProductLine(GameMsg_S2C_OpenVoteSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_OPEN_VOTE_SUC);//7709
        MsgFactory.AddProductLine(GameMsg_S2C_OpenVoteFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_OPEN_VOTE_FAIL);//7710
        MsgFactory.AddProductLine(GameMsg_S2C_GetLiveRoomHotListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LIVE_ROOM_HOT_LIST_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_GetLiveRoomAuditionScoreListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LIVE_ROOM_AUDITION_SCORE_LIST_RES);//7714
        // The key is the literal 7720 rather than an enum member. It sits between lines whose
        // comments read 7717 and 7718. Like the other literal key, it does not follow changes to
        // GameMsg and has to be kept in line by hand.
        MsgFactory.AddProductLine(GameMsg_S2C_GetMyAuditionScore.CreateMsg, 7720);
        MsgFactory.AddProductLine(GameMsg_S2C_VoteSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_VOTE_SUC);//7716
        MsgFactory.AddProductLine(GameMsg_S2C_VoteFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_VOTE_FAIL);//7717
        MsgFactory.AddProductLine(GameMsg_S2C_DancerVoteInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_DANCER_VOTE_INFO);//7718
        // Audition preparation (7724), score sync (7725) and join failure (7722) are registered in
        // that order. The join-failure member is spelled AUTITION in both type and enum.
        MsgFactory.AddProductLine(GameMsg_S2C_LiveRoomPrepareAudition.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LIVE_ROOM_PREPARE_AUDITION);//7724
        MsgFactory.AddProductLine(GameMsg_S2C_SyncMyAuditionScore.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_MY_AUDITION_SCORE);//7725 
        MsgFactory.AddProductLine(GameMsg_S2C_LiveRoomJoinAutitionFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LIVE_ROOM_JOIN_AUTITION_FAIL);//7722

        // The anti-addiction tip (1392) has its own line and group. It is keyed like the others,
        // so its class must provide a CreateMsg that fits the same delegate type.
        MsgFactory.AddProductLine(GameMsg_S2C_AntiAddictionTip.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ANTIADDICTION_TIP);//1392

        // Partner selection messages are listed from 5195 to 5198, and the heartbeat mark update
        // as 5200. UpdateHeartBeatMark and HeartBeatMakeFriend (2342) are different messages from
        // the heartbeat request at the top of the method, and each has its own key.
        MsgFactory.AddProductLine(GameMsg_S2C_BeginToSelectPartner.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BEGIN_TO_SELECT_PARTNER);//5195
        MsgFactory.AddProductLine(GameMsg_S2C_EndToSelectPartner.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_END_TO_SELECT_PARTNER);//5196
        MsgFactory.AddProductLine(GameMsg_S2C_SelectPartner.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_PARTNER);//5197
        MsgFactory.AddProductLine(GameMsg_S2C_SelectPartnerFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_PARTNER_FAIL);//5198
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateHeartBeatMark.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_HEARTBEAT_MARK);//5200
        MsgFactory.AddProductLine(GameMsg_S2C_HeartBeatMakeFriend.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_HEARTBEAT_MAKE_FRIEND);//2342

        // UC VIP state results carry trailing numbers (7938 and 7939), but the four reward lines
        // after them do not. Their codes are visible only in the enum.
        MsgFactory.AddProductLine(GameMsg_S2C_UCVIPStateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UCVIP_STATE_SUC);//7938
        MsgFactory.AddProductLine(GameMsg_S2C_UCVIPStateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UCVIP_STATE_FAIL);//7939
        MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardDetailSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_DETAIL_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardDetailFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_DETAIL_FAIL);

        // Fresher quest messages are listed from 1549 to 1553. They follow the newer quest
        // static-data code (1554) in value, though that line is registered much earlier.
        MsgFactory.AddProductLine(GameMsg_S2C_SendFresherQuest.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_FRESHER_QUEST);//1549
        MsgFactory.AddProductLine(GameMsg_S2C_GetFresherQuestRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FRESHER_QUEST_REWARD_SUC);//1551
        MsgFactory.AddProductLine(GameMsg_S2C_GetFresherQuestRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_FRESHER_QUEST_REWARD_FAIL);//1552
        MsgFactory.AddProductLine(GameMsg_S2C_UnRewardFresherQuest.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UN_REWARD_FRESHER_QUEST);//1553

        // The Recompenstate sync and reward results are listed from 6718 to 6721. The same unusual
        // spelling appears in both type and member names, and searches need it as written.
        MsgFactory.AddProductLine(GameMsg_S2C_SyncRecompenstateData.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_RECOMPENSTATE);//6718
        MsgFactory.AddProductLine(GameMsg_S2C_GetRecompenstateSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_RECOMPENSTATE_SUC);//6720
        MsgFactory.AddProductLine(GameMsg_S2C_GetRecompenstateFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_RECOMPENSTATE_FAIL);//6721

        // Room colour change (5201) stands alone. The time-egg lines that follow pair
        // SyncRoleTimeEggInfo with SYNC_TIME_EGG and QueryTimeEggReward with GET_TIME_EGG, so type
        // and member names do not match word for word.
        MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomColor.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CHANGE_ROOM_COLOR);//5201

        MsgFactory.AddProductLine(GameMsg_S2C_SyncRoleTimeEggInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_TIME_EGG);
        MsgFactory.AddProductLine(GameMsg_S2C_QueryTimeEggReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_TIME_EGG);

        // Constellation info, lobby entry and matching results are registered together, without
        // trailing numbers. The info reply type says MatchInfoRes while its member says
        // CONSTELLATION_INFO.
        MsgFactory.AddProductLine(GameMsg_S2C_GetConstellationMatchInfoRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CONSTELLATION_INFO);
        MsgFactory.AddProductLine(GameMsg_S2C_EnterConstellationLobbySuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_CONSTELLATION_LOBBY_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_EnterConstellationLobbyFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_CONSTELLATION_LOBBY_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_ConstellationMatchSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CONSTELLATION_MATCH_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_ConstellationMatchFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CONSTELLATION_MATCH_FAIL);

        // Encounter matching, photo and reward messages, followed by a find-player message whose
        // member differs from the find-player result registered in the friend block. Both codes
        // therefore have creators.
        MsgFactory.AddProductLine(GameMsg_S2C_RequestEncounterMatchSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_ENCOUNTER_MATCH_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestEncounterMatchFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_ENCOUNTER_MATCH_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_SendEncounterTakePhotoSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_ENCOUNTER_TAKE_PHOTO_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_SendEncounterTakePhotoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_ENCOUNTER_TAKE_PHOTO_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_GetEncounterReward.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ENCOUNTER_REWARD);
        MsgFactory.AddProductLine(GameMsg_S2C_FindPlayer.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_FIND_PLAYER);

        // Cloth group retrieval, selection, update and rename replies and the face selection
        // reply. These are paired only with their server-to-client members.
        MsgFactory.AddProductLine(GameMsg_S2C_GetClothGroups.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CLOTH_GROUPS);
        MsgFactory.AddProductLine(GameMsg_S2C_SelectClothGroupRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_CLOTH_GROUP_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateClothGroupRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CLOTH_GROUP_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateClothGroupNameRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CLOTH_GROUP_NAME_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_SelectFaceRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_FACE_RES);

        // Recharge reward rules and enabling, dance animation completion, nearby players,
        // transform ID refresh and buff messages are registered here without trailing numbers.
        MsgFactory.AddProductLine(GameMsg_S2C_GetRechargeRewardsRulesSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_RECHARGE_REWARDS_RULES_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_RechargeRewardsEnableSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_RECHARGE_REWARDS_ENABLE_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_CompleteDanceAniSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_COMPLETE_DANCE_ANI_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_NearbyPlayers.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_NEARBY_PLAYERS);
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshTransformID.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_TRANSFORM_ID);
        MsgFactory.AddProductLine(GameMsg_S2C_UnApplyBuff.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UN_APPLY_BUFF);
        MsgFactory.AddProductLine(GameMsg_S2C_GetAllBuff.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ALL_BUFF);

        // Lantern, instance-zone, stage, crystal and rank messages. The first type is named
        // GetLanternBaseInfoResult while its member reads LANTERN_BASKET_INFO_RESULT. Tracing
        // therefore has to start from the member, not the type name.
        MsgFactory.AddProductLine(GameMsg_S2C_GetLanternBaseInfoResult.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LANTERN_BASKET_INFO_RESULT);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestLanternStoryRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_LANTERN_STORY_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestLanternStoryFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_LANTERN_STORY_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_SendInstanceZoneInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_INSTANCE_ZONE_INFO);
        MsgFactory.AddProductLine(GameMsg_S2C_SendInstanceZoneInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_INSTANCE_ZONE_INFO_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_SendZoneStageInfo.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_ZONE_STAGE_INFO);
        MsgFactory.AddProductLine(GameMsg_S2C_SendZoneStageInfoFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SEND_ZONE_STAGE_INFO_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_GetStarRewardSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_STAR_REWARD_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_GetStarRewardFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_STAR_REWARD_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_RubLanternSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_RUB_LANTERN_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_RubLanternFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_RUB_LANTERN_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_GetLanternRequest.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_LANTERN_REQUEST);
        MsgFactory.AddProductLine(GameMsg_S2C_AnswerLanternRequestFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ANSWER_LANTERN_REQUEST_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_RequestLanternRankListRes.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REQUEST_LANTERN_RANK_LIST_RES);
        MsgFactory.AddProductLine(GameMsg_S2C_RefreshMyLanternRank.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_MY_LANTERNRANK);
        MsgFactory.AddProductLine(GameMsg_S2C_BuyCrystalSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BUY_CRYSTAL_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_BuyCrystalFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_BUY_CRYSTAL_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_CrystalRecover.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CRYSTAL_RECOVER);
        MsgFactory.AddProductLine(GameMsg_S2C_SkipStageSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SKIP_STAGE_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_SkipStageFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SKIP_STAGE_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_EnterStageSuc.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_STAGE_SUC);
        MsgFactory.AddProductLine(GameMsg_S2C_EnterStageFail.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ENTER_STAGE_FAIL);
        MsgFactory.AddProductLine(GameMsg_S2C_LanternStageEnd.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_LANTERN_STAGE_END);

        // Cooldown get and update are registered together. The social-share lines that follow are
        // the last calls in the method, so every other registration has already run before them.
        MsgFactory.AddProductLine(GameMsg_S2C_GetCoolDown.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_COOL_DOWN);
        MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoolDown.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_COOL_DOWN);

        // These are the final registrations, and BuilderFactory returns right after them. A new
        // message placed here is registered after all the others, and AddProductLine is given the
        // same kind of pair as on every earlier line.
        MsgFactory.AddProductLine(GameMsg_S2C_SocialShare.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_SOCIALSHARE);
        MsgFactory.AddProductLine(GameMsg_S2C_ActivitySocialShare.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_ACTIVITYSOCIALSHARE);
        MsgFactory.AddProductLine(GameMsg_S2C_CanSocialShareFirst.CreateMsg, (int)GameMsg.MSG_SERVER_TO_CLIENT_CANSOCIALSHAREFIRST);
    }
}
