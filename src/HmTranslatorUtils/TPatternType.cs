/*
 * Lists fifteen pattern kinds, ptMenuPath through ptButtonPress, numbered 0 to 14 and stored in
 * one byte.
 */
namespace HmTranslatorUtils
{
	
	internal enum TPatternType : byte
	{
		ptMenuPath = 0,
		ptExercises = 1,
		ptExercise = 2,
		ptTutorial = 3,
		ptRefGuide = 4,
		ptTip = 5,
		ptNote = 6,
		ptExample = 7,
		ptReadMore = 8,
		ptTab = 9,
		ptScreen = 10,
		ptView = 11,
		ptDialog = 12,
		ptCheckbox = 13,
		ptButtonPress = 14
	};
} // HmTranslatorUtils
