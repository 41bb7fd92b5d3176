/*
 * Empty subclass of BackgroundPlaneAbstractBehaviour; it adds no members of its own.
 */
namespace Vuforia {
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour {
    }
}
