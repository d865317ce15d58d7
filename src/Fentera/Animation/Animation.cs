// The game's animation. Files import this namespace, though none of the types they use from the game
// is in it, so it is declared here with nothing in it.
namespace Fentera.Animation
{
}
