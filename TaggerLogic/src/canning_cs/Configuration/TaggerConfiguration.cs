/*
 * Declares a configuration class that reports property changes to subscribers through the
 * INotifyPropertyChanged event.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace canning_cs.Configuration;

public class TaggerConfiguration : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;
}
