// The game's text table: its texts are not in the code, so each member gives its own name.
public static class Strings {
	/// <summary>
	/// Strings is a static class, so its members are reached as Strings.Name with no instance. This
	/// method returns a string literal, and C# interns literals, so every call hands back the same
	/// instance and allocates nothing.
	/// </summary>
	public static string ABBIJENOIIK() { return "ABBIJENOIIK"; }
	public static string About() { return "About"; }
	public static string ACAMHGIEFLO() { return "ACAMHGIEFLO"; }
	/// <summary>
	/// Accept, AcceptOption, AcceptText and GetAcceptLabel return four different strings, so
	/// replacing one call with another changes the shown text and breaks any equality check made
	/// against the old one.
	/// </summary>
	public static string Accept() { return "Accept"; }
	public static string AcceptOption() { return "AcceptOption"; }
	public static string AcceptText() { return "AcceptText"; }
	public static string ActionLabel() { return "ActionLabel"; }
	public static string AddFriend() { return "AddFriend"; }
	public static string ADNHDPJPALN() { return "ADNHDPJPALN"; }
	/// <summary>
	/// Neither these methods nor the static fields are const, so their values cannot serve as
	/// switch case labels or attribute arguments; code that branches on them has to compare with ==
	/// or Equals, which in C# compares string contents.
	/// </summary>
	public static string Agree() { return "Agree"; }
	public static string AOHBCEMLEON() { return "AOHBCEMLEON"; }
	/// <summary>
	/// Back, GetBackText, GetConfirmBackText and Return are four separate members whose strings
	/// never compare equal, so a caller must use the same member both when showing the text and
	/// when testing for it.
	/// </summary>
	public static string Back() { return "Back"; }
	/// <summary>
	/// ButtonTextA and ButtonTextB are public static fields, not methods, so any code may assign
	/// them, and the new text stays in place for every later reader until it is reassigned.
	/// </summary>
	public static string ButtonTextA = "ButtonTextA";
	public static string ButtonTextB = "ButtonTextB";
	/// <summary>
	/// ButtonTextC is a method although A and B are fields, so it is read with parentheses and
	/// cannot be reassigned; turning one form into the other breaks each caller that uses it.
	/// </summary>
	public static string ButtonTextC() { return "ButtonTextC"; }
	/// <summary>
	/// The three BuyConfirm pieces are separate strings, and nothing here joins them, so the order
	/// and spacing between them are left to whatever code puts them together.
	/// </summary>
	public static string BuyConfirmMiddle() { return "BuyConfirmMiddle"; }
	public static string BuyConfirmPrefix() { return "BuyConfirmPrefix"; }
	public static string BuyConfirmSuffix() { return "BuyConfirmSuffix"; }
	public static string BuyLabel() { return "BuyLabel"; }
	/// <summary>
	/// Cancel, CancelLabel, CancelText and GetCancelText each return a different string, so they
	/// never compare equal to one another.
	/// </summary>
	public static string Cancel() { return "Cancel"; }
	public static string CancelLabel() { return "CancelLabel"; }
	public static string CancelText() { return "CancelText"; }
	public static string CannotLeaveWhenReady() { return "CannotLeaveWhenReady"; }
	public static string CDBLHCMEACD() { return "CDBLHCMEACD"; }
	public static string CDDAJCGJOEP() { return "CDDAJCGJOEP"; }
	/// <summary>
	/// CEMJAELOFJA is a writable field that starts with its name; unlike the methods around it, a
	/// value assigned at run time replaces it for all code that reads it afterwards.
	/// </summary>
	public static string CEMJAELOFJA = "CEMJAELOFJA";
	public static string CFKPGLGBHGJ() { return "CFKPGLGBHGJ"; }
	public static string CFPLKAHGPGH() { return "CFPLKAHGPGH"; }
	public static string ChangeServer() { return "ChangeServer"; }
	public static string Chat() { return "Chat"; }
	public static string ChatListTitle() { return "ChatListTitle"; }
	/// <summary>
	/// Builds a new one-element array on every call, so a caller may edit or keep the result
	/// without affecting the next call, at the cost of one allocation per call.
	/// </summary>
	public static string[] ChatRow() { return new string[] { "ChatRow" }; }
	public static string ChooseServer() { return "ChooseServer"; }
	/// <summary>
	/// The four Clan option methods each give a fresh array whose only valid index is 0, so reading
	/// index 1 throws IndexOutOfRangeException.
	/// </summary>
	public static string[] ClanInfoOptions() { return new string[] { "ClanInfoOptions" }; }
	public static string[] ClanInviteOptions() { return new string[] { "ClanInviteOptions" }; }
	public static string[] ClanLeaveOptions() { return new string[] { "ClanLeaveOptions" }; }
	public static string[] ClanMemberOptions() { return new string[] { "ClanMemberOptions" }; }
	public static string ClanTitle() { return "ClanTitle"; }
	/// <summary>
	/// Close, CloseLabel, CloseText, GetCloseLabel and GetCloseText are five distinct strings, so
	/// code that tests for one of them will not match the others.
	/// </summary>
	public static string Close() { return "Close"; }
	public static string CloseLabel() { return "CloseLabel"; }
	public static string CloseText() { return "CloseText"; }
	public static string COEDADEDKJH() { return "COEDADEDKJH"; }
	public static string Coin() { return "Coin"; }
	public static string CoinsLabel() { return "CoinsLabel"; }
	public static string ConfirmLabel() { return "ConfirmLabel"; }
	public static string ConfirmPrompt() { return "ConfirmPrompt"; }
	/// <summary>
	/// ConfirmSuffix is a field while ConfirmText and ConfirmLabel are methods, so code that takes
	/// a Func&lt;string&gt; can refer to the methods directly but must wrap the field in a lambda.
	/// </summary>
	public static string ConfirmSuffix = "ConfirmSuffix";
	public static string ConfirmText() { return "ConfirmText"; }
	/// <summary>
	/// ConfirmTradeText is a field as well, so assigning it changes the text for every later
	/// reader, while ConfirmText above stays fixed.
	/// </summary>
	public static string ConfirmTradeText = "ConfirmTradeText";
	public static string Connecting() { return "Connecting"; }
	public static string ContinueLabel() { return "ContinueLabel"; }
	public static string CounterTitle = "CounterTitle";
	public static string CPMPGNAPIKE() { return "CPMPGNAPIKE"; }
	public static string CreatedLabel() { return "CreatedLabel"; }
	/// <summary>
	/// CreateGroupButton and CreateRow return new single-element arrays, so two calls give arrays
	/// that are different references even though their contents match.
	/// </summary>
	public static string[] CreateGroupButton() { return new string[] { "CreateGroupButton" }; }
	public static string[] CreateRow() { return new string[] { "CreateRow" }; }
	public static string Currency() { return "Currency"; }
	public static string DEBDBHKHCAD() { return "DEBDBHKHCAD"; }
	public static string Decline() { return "Decline"; }
	public static string DeclineOption() { return "DeclineOption"; }
	public static string DefaultActionLabel() { return "DefaultActionLabel"; }
	public static string DemoteText() { return "DemoteText"; }
	public static string DescriptionLabel() { return "DescriptionLabel"; }
	public static string DFEADFADNFC() { return "DFEADFADNFC"; }
	public static string DIELCKAIEOK() { return "DIELCKAIEOK"; }
	/// <summary>
	/// DisbandButton also allocates a fresh array per call; comparing two results with == checks
	/// references, not contents, and so gives false.
	/// </summary>
	public static string[] DisbandButton() { return new string[] { "DisbandButton" }; }
	/// <summary>
	/// DrawResultText and GetDrawText are different strings, as are WinText and GetWinText and
	/// LoseText and GetLoseText further down.
	/// </summary>
	public static string DrawResultText() { return "DrawResultText"; }
	public static string ECBFGLMIMHL() { return "ECBFGLMIMHL"; }
	public static string ECNHHMKNMGP() { return "ECNHHMKNMGP"; }
	public static string EINOGBHIKJO = "EINOGBHIKJO";
	public static string ELMMCFHOKPG() { return "ELMMCFHOKPG"; }
	public static string EmailLabel() { return "EmailLabel"; }
	public static string EMNNONHGPMJ = "EMNNONHGPMJ";
	/// <summary>
	/// EmptyListLines wraps a single line in a new array, while EmptyListText and GetEmptyListText
	/// return plain strings that are not equal to each other.
	/// </summary>
	public static string[] EmptyListLines() { return new string[] { "EmptyListLines" }; }
	public static string EmptyListText() { return "EmptyListText"; }
	public static string EmptySelectionText() { return "EmptySelectionText"; }
	public static string EnterNamePrompt() { return "EnterNamePrompt"; }
	public static string EnterPassword() { return "EnterPassword"; }
	public static string EnterTitlePrompt() { return "EnterTitlePrompt"; }
	public static string EnterUserName() { return "EnterUserName"; }
	public static string EOCFGKGHBBK() { return "EOCFGKGHBBK"; }
	public static string ExitGame() { return "ExitGame"; }
	public static string ExitRoom() { return "ExitRoom"; }
	public static string ExitText() { return "ExitText"; }
	public static string ExpelText() { return "ExpelText"; }
	public static string ExperienceLabel() { return "ExperienceLabel"; }
	public static string ExperienceText() { return "ExperienceText"; }
	public static string FailedText() { return "FailedText"; }
	public static string[] FindGroupButton() { return new string[] { "FindGroupButton" }; }
	public static string FirstActionLabel() { return "FirstActionLabel"; }
	public static string FJDJEAIOFCI() { return "FJDJEAIOFCI"; }
	public static string FlyText() { return "FlyText"; }
	public static string FMHKKDGHBIL() { return "FMHKKDGHBIL"; }
	public static string FODBKBMGHLO() { return "FODBKBMGHLO"; }
	/// <summary>
	/// FOODENAACKI returns a fresh array of two equal elements, so indexes 0 and 1 are both valid
	/// and give the same text.
	/// </summary>
	public static string[] FOODENAACKI() { return new string[] { "FOODENAACKI", "FOODENAACKI" }; }
	public static string FooterText() { return "FooterText"; }
	public static string ForgotPassword() { return "ForgotPassword"; }
	public static string Free() { return "Free"; }
	public static string FriendList() { return "FriendList"; }
	public static string GEFGBFFFMHI() { return "GEFGBFFFMHI"; }
	public static string GELLCNEJFNE() { return "GELLCNEJFNE"; }
	public static string GemsLabel() { return "GemsLabel"; }
	public static string GEOKJFNBBLC() { return "GEOKJFNBBLC"; }
	/// <summary>
	/// Each Get method below returns a string that differs from the like-named member without Get,
	/// for example GetOkText against Ok and OkLabel.
	/// </summary>
	public static string GetAcceptLabel() { return "GetAcceptLabel"; }
	public static string GetBackText() { return "GetBackText"; }
	public static string GetCancelText() { return "GetCancelText"; }
	public static string GetCloseLabel() { return "GetCloseLabel"; }
	public static string GetCloseText() { return "GetCloseText"; }
	public static string GetConfirmActionText() { return "GetConfirmActionText"; }
	public static string GetConfirmBackText() { return "GetConfirmBackText"; }
	public static string GetConfirmLabel() { return "GetConfirmLabel"; }
	public static string GetConfirmMessage() { return "GetConfirmMessage"; }
	public static string GetConnectionErrorText() { return "GetConnectionErrorText"; }
	public static string GetConnectionLostMessage() { return "GetConnectionLostMessage"; }
	public static string GetDeclineLabel() { return "GetDeclineLabel"; }
	public static string GetDefaultMessage() { return "GetDefaultMessage"; }
	public static string GetDescription() { return "GetDescription"; }
	public static string GetDetailText() { return "GetDetailText"; }
	public static string GetDisconnectMessage() { return "GetDisconnectMessage"; }
	public static string GetDoneMessage() { return "GetDoneMessage"; }
	public static string GetDrawText() { return "GetDrawText"; }
	public static string GetEmptyListText() { return "GetEmptyListText"; }
	public static string GetExpText() { return "GetExpText"; }
	public static string GetExtraText() { return "GetExtraText"; }
	public static string GetFallbackText() { return "GetFallbackText"; }
	public static string GetLoseText() { return "GetLoseText"; }
	public static string GetMapLabel() { return "GetMapLabel"; }
	public static string GetMoreLabel() { return "GetMoreLabel"; }
	/// <summary>
	/// GetNoText and GetYesText differ from No, NoLabel, NoText and Yes, YesLabel, YesText, so a
	/// yes-or-no test must use the same member the shown text came from.
	/// </summary>
	public static string GetNoText() { return "GetNoText"; }
	public static string GetOkText() { return "GetOkText"; }
	/// <summary>
	/// GetPleaseWaitText, PleaseWait, WaitMessage and GetWaitText are four different strings, so
	/// swapping one for another changes what a comparison finds.
	/// </summary>
	public static string GetPleaseWaitText() { return "GetPleaseWaitText"; }
	public static string GetPrimaryText() { return "GetPrimaryText"; }
	public static string GetPullDownText() { return "GetPullDownText"; }
	public static string GetPullUpText() { return "GetPullUpText"; }
	public static string GetRegisterText() { return "GetRegisterText"; }
	public static string GetRequestSentMessage() { return "GetRequestSentMessage"; }
	public static string GetRoomText() { return "GetRoomText"; }
	public static string GetSecondaryText() { return "GetSecondaryText"; }
	public static string GetSelectLabel() { return "GetSelectLabel"; }
	public static string GetSendText() { return "GetSendText"; }
	public static string GetTagLabel() { return "GetTagLabel"; }
	public static string GetTagText() { return "GetTagText"; }
	public static string GetTipMarker() { return "GetTipMarker"; }
	public static string GetUpdateLabel() { return "GetUpdateLabel"; }
	public static string GetUseItemText() { return "GetUseItemText"; }
	public static string GetValueSuffix() { return "GetValueSuffix"; }
	public static string GetWaitText() { return "GetWaitText"; }
	public static string GetWinText() { return "GetWinText"; }
	public static string GetYesText() { return "GetYesText"; }
	public static string GGKLNNBBBEA() { return "GGKLNNBBBEA"; }
	public static string GHCGNDHGCEH() { return "GHCGNDHGCEH"; }
	public static string GJILNKKJIGK() { return "GJILNKKJIGK"; }
	public static string GMNEEOBDDKO() { return "GMNEEOBDDKO"; }
	public static string GNHAIELFKHB() { return "GNHAIELFKHB"; }
	public static string GOELHOLLALC() { return "GOELHOLLALC"; }
	/// <summary>
	/// Gold, Coin, Currency and CoinsLabel each return their own literal, and none of them is
	/// derived from another, so changing one leaves the rest as they are.
	/// </summary>
	public static string Gold() { return "Gold"; }
	public static string GroupPrefixText() { return "GroupPrefixText"; }
	public static string GroupSuffixText() { return "GroupSuffixText"; }
	public static string Guide() { return "Guide"; }
	public static string GunText() { return "GunText"; }
	/// <summary>
	/// HBACMOMGFMJ is a mutable static field, so a value written to it by any code replaces the
	/// initial text for every later reader.
	/// </summary>
	public static string HBACMOMGFMJ = "HBACMOMGFMJ";
	public static string HHHHNLEBCFK() { return "HHHHNLEBCFK"; }
	public static string HHLLOCGFBDH() { return "HHLLOCGFBDH"; }
	public static string HintText() { return "HintText"; }
	public static string HMCOLEOHKPD() { return "HMCOLEOHKPD"; }
	public static string HomePageUrl() { return "HomePageUrl"; }
	public static string Host() { return "Host"; }
	public static string ICNJJHIGMGI() { return "ICNJJHIGMGI"; }
	public static string IHGIMPCDCBP() { return "IHGIMPCDCBP"; }
	public static string Info() { return "Info"; }
	/// <summary>
	/// InfoRow gives a new one-element array on each call, so its result may be changed freely by
	/// the caller.
	/// </summary>
	public static string[] InfoRow() { return new string[] { "InfoRow" }; }
	public static string InputPrompt() { return "InputPrompt"; }
	/// <summary>
	/// InputTitle, InvalidAmount and InvalidQuantity are fields set once when the class is
	/// initialised and changed afterwards only by explicit assignment.
	/// </summary>
	public static string InputTitle = "InputTitle";
	public static string InvalidAmount = "InvalidAmount";
	public static string InvalidQuantity = "InvalidQuantity";
	public static string InviteAll() { return "InviteAll"; }
	public static string[] InviteButton() { return new string[] { "InviteButton" }; }
	public static string InviteSent() { return "InviteSent"; }
	public static string InviteSuffix = "InviteSuffix";
	public static string IOGIGMIOMCM() { return "IOGIGMIOMCM"; }
	public static string ItemAlreadyInTrade = "ItemAlreadyInTrade";
	public static string JDADOKOMNNI() { return "JDADOKOMNNI"; }
	public static string JGIHELLAFFN() { return "JGIHELLAFFN"; }
	public static string JJHHAIDBCLP() { return "JJHHAIDBCLP"; }
	public static string JKNHFALGBPN = "JKNHFALGBPN";
	public static string JNDNAMDNAKH() { return "JNDNAMDNAKH"; }
	public static string[] JoinRow() { return new string[] { "JoinRow" }; }
	public static string KAHMBDCOODE() { return "KAHMBDCOODE"; }
	public static string KBILGFIEGFG() { return "KBILGFIEGFG"; }
	/// <summary>
	/// Enumerable.Repeat yields the same string 41 times and ToArray copies it into a new array on
	/// each call, so valid indexes run from 0 to 40 and every call allocates.
	/// </summary>
	public static string[] KCKNBDBPJOM() { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat("KCKNBDBPJOM", 41)); }
	public static string Keypad() { return "Keypad"; }
	public static string[] KickButton() { return new string[] { "KickButton" }; }
	/// <summary>
	/// LabelSetA is one shared array of length 2 whose second element is empty; writing into an
	/// element changes it for every reader, unlike the array methods, which return new copies.
	/// </summary>
	public static string[] LabelSetA = new string[] { "LabelSetA", string.Empty };
	public static string[] LabelSetB = new string[] { "LabelSetB", string.Empty };
	/// <summary>
	/// LabelSetB and LabelSetC follow the same rule, and the fields can also be pointed at a
	/// different array, after which readers see whichever array was stored last.
	/// </summary>
	public static string[] LabelSetC = new string[] { "LabelSetC", string.Empty };
	public static string LaterText() { return "LaterText"; }
	public static string Leave() { return "Leave"; }
	/// <summary>
	/// LeaveClan and LeaveGroupButton give new arrays, while Leave and LeaveGroupQuestion are plain
	/// strings with text of their own.
	/// </summary>
	public static string[] LeaveClan() { return new string[] { "LeaveClan" }; }
	public static string[] LeaveGroupButton() { return new string[] { "LeaveGroupButton" }; }
	public static string LeaveGroupQuestion() { return "LeaveGroupQuestion"; }
	public static string LeaveMatchPrompt() { return "LeaveMatchPrompt"; }
	public static string LeaveTrainingQuestion() { return "LeaveTrainingQuestion"; }
	public static string LEBCOPMEFHI() { return "LEBCOPMEFHI"; }
	public static string LevelLabel() { return "LevelLabel"; }
	public static string LevelNoticeText() { return "LevelNoticeText"; }
	public static string ListTitle() { return "ListTitle"; }
	public static string LKOAFBADPBB() { return "LKOAFBADPBB"; }
	/// <summary>
	/// Loading, LoadingText and LoadMoreText are three separate literals, so a check against one of
	/// them does not match the other two.
	/// </summary>
	public static string Loading() { return "Loading"; }
	public static string LoadingText() { return "LoadingText"; }
	public static string LoadMoreText() { return "LoadMoreText"; }
	public static string Login() { return "Login"; }
	public static string LogoutConfirm() { return "LogoutConfirm"; }
	public static string LoseText() { return "LoseText"; }
	public static string MailBlockLabel() { return "MailBlockLabel"; }
	public static string MailDeleteLabel() { return "MailDeleteLabel"; }
	public static string MailFriendLabel() { return "MailFriendLabel"; }
	public static string MailReplyLabel() { return "MailReplyLabel"; }
	public static string[] ManageRow() { return new string[] { "ManageRow" }; }
	public static string Map() { return "Map"; }
	public static string MapList() { return "MapList"; }
	public static string MaxBet() { return "MaxBet"; }
	public static string MCHGPDGKHNO = "MCHGPDGKHNO";
	public static string MemberActionText() { return "MemberActionText"; }
	public static string MembersLabel() { return "MembersLabel"; }
	public static string MenuHint() { return "MenuHint"; }
	public static string MenuOptionText() { return "MenuOptionText"; }
	public static string MenuTitle() { return "MenuTitle"; }
	public static string Messages() { return "Messages"; }
	public static string MGFGPOMICBD() { return "MGFGPOMICBD"; }
	public static string MHHFNLMELGM() { return "MHHFNLMELGM"; }
	public static string MLAHPBJPCPA() { return "MLAHPBJPCPA"; }
	public static string MNGNMNDCDKH() { return "MNGNMNDCDKH"; }
	public static string MNIAEPKBDLO() { return "MNIAEPKBDLO"; }
	public static string ModeNoticeText() { return "ModeNoticeText"; }
	public static string MoreOptions() { return "MoreOptions"; }
	public static string NameLabel() { return "NameLabel"; }
	public static string Next() { return "Next"; }
	public static string NextOption() { return "NextOption"; }
	public static string NextPage() { return "NextPage"; }
	public static string NIICMNMJEHC() { return "NIICMNMJEHC"; }
	public static string NNEICOFEMKH() { return "NNEICOFEMKH"; }
	public static string No() { return "No"; }
	public static string NoCharacterText() { return "NoCharacterText"; }
	public static string[] NoClanOptions() { return new string[] { "NoClanOptions" }; }
	public static string NoGroupMessage() { return "NoGroupMessage"; }
	public static string NoGroupText() { return "NoGroupText"; }
	public static string NoLabel() { return "NoLabel"; }
	/// <summary>
	/// NotEnoughCoins is a field while NotEnoughMoney and NotEnoughText are methods, and all three
	/// strings differ.
	/// </summary>
	public static string NotEnoughCoins = "NotEnoughCoins";
	public static string NotEnoughMoney() { return "NotEnoughMoney"; }
	public static string NotEnoughText() { return "NotEnoughText"; }
	public static string NoText() { return "NoText"; }
	public static string NoticeText() { return "NoticeText"; }
	public static string NPIAMKCFPBG() { return "NPIAMKCFPBG"; }
	/// <summary>
	/// OFCINBNMMCN, OfferLabel and OffSuffix are writable fields, each holding its own string until
	/// some code assigns it.
	/// </summary>
	public static string OFCINBNMMCN = "OFCINBNMMCN";
	public static string OfferLabel = "OfferLabel";
	public static string OffSuffix = "OffSuffix";
	public static string OGAGMHBHLMK() { return "OGAGMHBHLMK"; }
	public static string OHBDLLCIOKD() { return "OHBDLLCIOKD"; }
	public static string OHJDEEGCEJG() { return "OHJDEEGCEJG"; }
	public static string Ok() { return "Ok"; }
	public static string OkLabel() { return "OkLabel"; }
	/// <summary>
	/// OnSuffix and OffSuffix are separate mutable fields, so changing one leaves the other
	/// unchanged.
	/// </summary>
	public static string OnSuffix = "OnSuffix";
	public static string PADBMIMIMND() { return "PADBMIMIMND"; }
	public static string Password() { return "Password"; }
	public static string PasswordHint() { return "PasswordHint"; }
	public static string PasswordSet() { return "PasswordSet"; }
	public static string PFELEFAOPOA() { return "PFELEFAOPOA"; }
	public static string PHCNMLLCHJE() { return "PHCNMLLCHJE"; }
	public static string PhoneLabel() { return "PhoneLabel"; }
	public static string PKCJPHJDFGD() { return "PKCJPHJDFGD"; }
	public static string PLDCIICKJLC() { return "PLDCIICKJLC"; }
	public static string PleaseWait() { return "PleaseWait"; }
	public static string PLFIKBADFCK() { return "PLFIKBADFCK"; }
	public static string POIALCOGKDF() { return "POIALCOGKDF"; }
	public static string PowerUnit() { return "PowerUnit"; }
	public static string PPPBLGBKNED() { return "PPPBLGBKNED"; }
	public static string PreviousPage() { return "PreviousPage"; }
	public static string ProfileLabel() { return "ProfileLabel"; }
	public static string ProgressLabel() { return "ProgressLabel"; }
	public static string PromoteText() { return "PromoteText"; }
	public static string PullToRefreshText() { return "PullToRefreshText"; }
	public static string QuickMatch() { return "QuickMatch"; }
	public static string Ready() { return "Ready"; }
	public static string ReadyNoticeText() { return "ReadyNoticeText"; }
	public static string Register() { return "Register"; }
	public static string RegisterConfirm() { return "RegisterConfirm"; }
	public static string RemoveFriendLabel() { return "RemoveFriendLabel"; }
	/// <summary>
	/// RequestSent, RequestSentText and GetRequestSentMessage return three different strings, so
	/// each caller gets the text of the exact member it names.
	/// </summary>
	public static string RequestSent() { return "RequestSent"; }
	public static string RequestSentText() { return "RequestSentText"; }
	public static string RetryLabel() { return "RetryLabel"; }
	public static string Return() { return "Return"; }
	public static string Room() { return "Room"; }
	public static string RoomName() { return "RoomName"; }
	public static string RoomNameSet() { return "RoomNameSet"; }
	public static string RoomPrefix() { return "RoomPrefix"; }
	public static string RoomSettings() { return "RoomSettings"; }
	public static string SecondActionLabel() { return "SecondActionLabel"; }
	public static string Select() { return "Select"; }
	public static string SelectText() { return "SelectText"; }
	public static string SelectTitle() { return "SelectTitle"; }
	public static string Send() { return "Send"; }
	public static string SendLabel() { return "SendLabel"; }
	public static string SetBet() { return "SetBet"; }
	public static string SetPassword() { return "SetPassword"; }
	public static string SetPlayerCount() { return "SetPlayerCount"; }
	/// <summary>
	/// SettingsButton returns a fresh single-entry array, so index 0 is the only valid position.
	/// </summary>
	public static string[] SettingsButton() { return new string[] { "SettingsButton" }; }
	public static string SloganEmpty() { return "SloganEmpty"; }
	public static string SlotsTitle() { return "SlotsTitle"; }
	public static string Start() { return "Start"; }
	/// <summary>
	/// StatusOffText and StatusOnText are fields read without parentheses; the same holds for
	/// ToggleLabelA, ToggleLabelB and TradeLocked below.
	/// </summary>
	public static string StatusOffText = "StatusOffText";
	public static string StatusOnText = "StatusOnText";
	public static string SummaryLabel() { return "SummaryLabel"; }
	public static string SummaryText() { return "SummaryText"; }
	public static string TitleEmpty() { return "TitleEmpty"; }
	public static string ToggleLabelA = "ToggleLabelA";
	public static string ToggleLabelB = "ToggleLabelB";
	public static string TradeLocked = "TradeLocked";
	/// <summary>
	/// TrainingMessage1 to TrainingMessage3 are three separate methods, not an indexed array, so
	/// code cannot loop over them by number.
	/// </summary>
	public static string TrainingMessage1() { return "TrainingMessage1"; }
	public static string TrainingMessage2() { return "TrainingMessage2"; }
	public static string TrainingMessage3() { return "TrainingMessage3"; }
	public static string TrainingPage() { return "TrainingPage"; }
	public static string TrainingPageText() { return "TrainingPageText"; }
	public static string TrainingPageTitle() { return "TrainingPageTitle"; }
	public static string TrainingText() { return "TrainingText"; }
	public static string TurnAgainText() { return "TurnAgainText"; }
	public static string TutorialClimbText() { return "TutorialClimbText"; }
	public static string TutorialFinishText() { return "TutorialFinishText"; }
	public static string TutorialMoveText() { return "TutorialMoveText"; }
	public static string TutorialRunText() { return "TutorialRunText"; }
	public static string UnitLabel() { return "UnitLabel"; }
	public static string Unready() { return "Unready"; }
	public static string UpdateText() { return "UpdateText"; }
	public static string UserName() { return "UserName"; }
	public static string UserNameTooShort() { return "UserNameTooShort"; }
	public static string UseText() { return "UseText"; }
	/// <summary>
	/// ViewMembersButton, like the other array methods, allocates on every call, so storing its
	/// result avoids a new array on each use.
	/// </summary>
	public static string[] ViewMembersButton() { return new string[] { "ViewMembersButton" }; }
	public static string WaitMessage() { return "WaitMessage"; }
	public static string WinText() { return "WinText"; }
	public static string Yes() { return "Yes"; }
	public static string YesLabel() { return "YesLabel"; }
	public static string YesText() { return "YesText"; }
	/// <summary>
	/// Like the other single-string methods, YourTurnText returns a literal, so calling it every
	/// frame costs no allocation.
	/// </summary>
	public static string YourTurnText() { return "YourTurnText"; }
}
