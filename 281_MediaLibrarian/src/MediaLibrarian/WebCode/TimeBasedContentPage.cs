/*
 * Turns the time-period query parameter into a start date, returning null when the parameter is
 * absent.
 */
using System;
using MediaLibrarianCore;
using MediaLibrarianCore.eup;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode
{
	public abstract class TimeBasedContentPage : ContentPage
	{
		protected DateTime? GetStartDate()
		{
			string idParam = Request.QueryString[BaseWebPage.ParameterContextTimePeriod];
			if (string.IsNullOrEmpty(idParam))
				return null;

			// A non-numeric value makes int.Parse throw; that exception, or any other, yields
			// null.
			try
			{
				ContextTimePeriod contextTimePeriod = (ContextTimePeriod)int.Parse(idParam);
				return EnumHelper.GetDateBasedOnTimePeriod(contextTimePeriod);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
