/*
 * Defines the email-logs page's constructor, which only loads its XAML layout.
 */
using ObleVel.Models;
using CsvHelper;

namespace ObleVel;

public partial class EmailLogs : ContentPage
{
	public EmailLogs()
	{
		InitializeComponent();
	}
}
