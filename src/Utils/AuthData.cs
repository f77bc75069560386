namespace EvtaVel.Utils
{
    /// <summary>
    /// The saved sign-in that Login writes when "remember me" is checked and reads back for
    /// auto sign-in. Public setters and the empty constructor are needed by the XML serializer.
    /// </summary>
    public class AuthData
    {
        public string Email { get; set; }
        public string Password { get; set; }

        public AuthData()
        {
        }

        public AuthData(string email, string password)
        {
            Email = email;
            Password = password;
        }
    }
}
