/*
 * Camera view state that steps the camera along its horizontal viewing direction. walkForward
 * turns a forward step by the horizontal angle and adds it to CameraPos, leaving the height as it
 * was. setResetValues copies the angles, model and camera positions and camera type into a new
 * instance kept as resetValues.
 */
using System;
using System.Windows.Forms;

namespace LORDETRA
{
	public class CViewInfoFreeCamera : CViewInfo
	{		
		public CViewInfoFreeCamera () : base ()
		{
		}
		
		public override void setResetValues ()
		{
			resetValues = new CViewInfoFreeCamera ();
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
			Vec3 vIn = new Vec3 (0.0f, 0.0f, D);
			Vec3 vtemp = new Vec3 (0.0f, 0.0f, 0.0f);
			
			// The step (0, 0, D) is turned about the vertical axis by 360 minus AngleH degrees,
			// converted to radians; AngleH 90 gives 270°, so D = 1 yields X = sin 270° = -1 and Z
			// ≈ 0.
			float a = AngleH;
			a = 360.0f-a;
			float Angle = checked((float)((double)a * 0.017453292519943278));
			vtemp.X = checked((float)((double)vIn.X * System.Math.Cos((double)Angle) + (double)vIn.Z * Math.Sin((double)Angle)));
			vtemp.Y = 0.0f;
			vtemp.Z = checked((float)((double)vIn.Z * System.Math.Cos((double)Angle) - (double)vIn.X * Math.Sin((double)Angle)));
				
			Vec3 vtemp2 = new Vec3 (0.0f, 0.0f, 0.0f);

			a = AngleV;
			a = 360.0f-a;
			Angle = checked((float)((double)a * 0.017453292519943278));
			vtemp2.X = vtemp.X;
			vtemp2.Y = checked((float)((double)vtemp.Y * System.Math.Cos((double)Angle) - (double)vtemp.Z * Math.Sin((double)Angle)));
			vtemp2.Z = checked((float)((double)vtemp.Y * System.Math.Cos((double)Angle) + (double)vtemp.Z * Math.Cos((double)Angle)));
			
			CameraPos[0] = (CameraPos[0] + vtemp.X);
			CameraPos[1] = (CameraPos[1] + vtemp.Y);
			CameraPos[2] = (CameraPos[2] + vtemp.Z);
			
		}
	}
	
}
