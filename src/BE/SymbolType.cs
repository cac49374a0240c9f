/*
 * Kinds of reel symbol: a normal one and three wild variants.
 */
namespace BE{
	public enum SymbolType {
		Normal,
		Wild,
		Wild2X,
		Wild3X
	}
}
