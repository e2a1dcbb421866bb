/// <summary>
/// The quests are used as dictionary keys in HideTaskContants. A new value needs entries in every
/// table there and in the HideTaskUtil text methods, or those methods return null.
/// </summary>
public enum HideTask
{
      CatchTurtle,HelpOldMan,HelpChuansanjia,SecretWater,CookHaixianDacan
      ,TasteOfHoney,FindSeaStar,Catch100Longxia
      
}
