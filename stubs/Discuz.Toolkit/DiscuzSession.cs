// Stands in for the Discuz forum toolkit's Discuz.Toolkit.DiscuzSession (a client of the forum's sign-in API),
// used only by DiscuszAdminManage (Qualatec.CMS.UserManage): a plain stand-in of the sign-in service that knows no user.
namespace Discuz.Toolkit
{
    public class DiscuzSession
    {
        public DiscuzSession(string apiKey, string secret, string url)
        {
        }

        // The stand-in service knows no user, so every lookup finds none.
        public User GetUserInfo(int uid)
        {
            return null;
        }
    }
}
