// Stands in for the Discuz forum toolkit's Discuz.Toolkit.User: the forum user's name and admin id.
namespace Discuz.Toolkit
{
    public class User
    {
        public string UserName { get; set; }

        public int? Adminid { get; set; }
    }
}
