// Stand-in: MonoGame has no Microsoft.Xna.Framework.GamerServices. Game1.cs names the namespace
// and calls nothing in it, so the namespace alone is here.
namespace Microsoft.Xna.Framework.GamerServices
{
}
