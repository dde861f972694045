/*
 * An Effect that adds nothing and relies entirely on its base class.
 */
using Lanrolia.GapiDrawNet;
using System.Windows.Forms;

namespace Lanrolia.FlowFX {
	public class NoEffect : Effect {
	
	}
}
