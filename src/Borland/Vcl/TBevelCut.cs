using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// How an inner or outer bevel is drawn.
	/// </summary>
	public enum TBevelCut : byte
	{
		bvNone,
		bvLowered,
		bvRaised,
		bvSpace
	}
}
