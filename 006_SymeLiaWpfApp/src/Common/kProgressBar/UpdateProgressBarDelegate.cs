/*
 * Callback types for setting a progress bar's maximum and then advancing it.
 */
namespace SymeLia.WpfApp.Common.kProgressBar
{
	public delegate void InvokeSetProgressBarMaxValue(uint maxVal);
	public delegate void InvokeUpdateProgressBar();
}
