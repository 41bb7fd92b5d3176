using System;
using Xunit;

/// <summary>
/// AR on a phone (--platform Android), through the program. The solid's parent (the marker it sits
/// on) has no label; what shows it is the AR screen's texts and the oblique button, which the bar
/// blocks while the solid's marker is out of view and frees when it is found.
/// </summary>
public class ArTests
{
	[Fact]
	public void TheSolidGoesOnMarker1OrMarker2AndBackOnScreenAndLeavingTheVisorEndsAr()
	{
		string[] s = HostRun.Run(
			"click LearnButton\nclick PrismFamily\nsend FamilyPrismActivity selectionButtonMethod geo6\n" +
			"click ArButton\nclick ObliqueButton\nshow\n" +                      // 1: AR screen, no marker yet: no swap
			"click DefineMarkerButton\nmarker marker1 off\nclick ObliqueButton\nshow\n" + // 2: marker1 lost: no swap
			"marker marker1\nclick ObliqueButton\nshow\n" +                      // 3: on marker1: swap
			"marker marker1 off\nclick Marker2Button\nmarker marker2\nclick ObliqueButton\nshow\n" + // 4: on marker2: swap back
			"click ArButton\nshow\n" +                                           // 5: noAR
			"click ArButton\nkey escape\nshow\n" +                               // 6: escape in AR
			"send FamilyPrismActivity selectionButtonMethod geo6\nshow",         // 7: the visor again, not in AR
			"Android").Split("== show\n");

		const string scan = "ClickPlayUserGUI/ScanLabel: ", define = "ClickPlayUserGUI/DefineMarkerLabel: Define marker";
		const string upright = "VisorGUI/HeaderLabel: TRIANGULAR PRISM", oblique = "VisorGUI/HeaderLabel: OBLIQUE TRIANGULAR PRISM";
		Assert.Equal(8, s.Length);
		Assert.Contains(scan, s[1]);
		Assert.Contains(define, s[1]);
		Assert.Contains(upright, s[1]);
		Assert.Contains(upright, s[2]);
		Assert.Contains(oblique, s[3]);
		Assert.Contains(scan, s[3]);
		Assert.Contains(upright, s[4]);
		Assert.DoesNotContain(scan, s[5]);
		Assert.Contains(upright, s[5]);
		Assert.DoesNotContain(scan, s[6]);
		Assert.DoesNotContain("VisorGUI/HeaderLabel", s[6]);
		Assert.Contains(upright, s[7]);
		Assert.DoesNotContain(scan, s[7]);
	}
}
