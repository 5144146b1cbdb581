/*
 * Camera view state whose forward walk moves the camera along Z only, ignoring both view angles;
 * setResetValues snapshots the angles, model and camera positions and camera type into a new
 * resetValues instance.
 */
namespace LORDETRA
{
	public class CViewInfoCenteredCamera : CViewInfo
	{
		
		public CViewInfoCenteredCamera () : base ()
		{
		}
		
		public override void setResetValues ()
		{
			resetValues = new CViewInfoCenteredCamera ();
			resetValues.AngleH = AngleH;
			resetValues.AngleV = AngleV;
			resetValues.ModelPos [0] = ModelPos [0];
			resetValues.ModelPos [1] = ModelPos [1];
			resetValues.ModelPos [2] = ModelPos [2];
			resetValues.CameraPos [0] = CameraPos [0];
			resetValues.CameraPos [1] = CameraPos [1];
			resetValues.CameraPos [2] = CameraPos [2];
			resetValues.cameraType = cameraType;
		}
		
		public override void walkForward (float D)
		{
			CameraPos [2] = checked(CameraPos [2] + D);	
		}
		
	}
	
}
