public class Constants
{
	//版本号：当前版本，及建立数据表的1.0版
	public const int VersionCurrent = 1;
	public const int Version1_0 = 1;
}
