/*
 * Carries one user's id, email, name, shop, vote and points values, all stored as strings,
 * including points.
 */
namespace EvtaVel.Logic
{
    class User
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Shop { get; set; }
        public string Vote { get; set; }
        public string Points { get; set; }
    }
}
