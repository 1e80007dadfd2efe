/*
 * Groups user and account data as public fields with no properties, no DataAttribute tags and no
 * initializers, so strings start null, ints start at 0 and RegTime starts at DateTime.MinValue.
 */
using System;

namespace Qualatec.CMS.Model
{
	[Serializable]
	public class Test
	{
		public string UserNum;
		public string UserName;
		public string UserPassword;
		public string RealName;
		public int isAdmin;
		public string Email;
		public DateTime RegTime;
		public string SiteID;
		public int LoginNumber;
		public int OnlineTF;
		public int OnlineTime;
		public int isLock;
		public int aPoint;
		public int ePoint;
		public int cPoint;
		public int gPoint;
		public int iPoint;
		public string UserGroupNumber;
		public int isSuper;
		public string adminGroupNumber;
		public int OnlyLogin;
		public int isChannel;
		public int isChSupper;
		public string Iplimited; 
	}
}
