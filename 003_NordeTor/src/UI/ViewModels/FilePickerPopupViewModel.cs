/*
 * Lets the user browse folders below the file service's root directory and pick one file, which is
 * read into memory and handed back through the FileSelected callback. GetList fills Files on a
 * background task with files matching the pattern from SetTypes (*.hobo when none is set), newest
 * first, followed by subfolders whose names do not start with a dot. Tapping a folder descends
 * into it, and Back climbs to its parent, with the back button hidden at the root. Closing the
 * picker calls FileSelected with null, so FileSelected must be assigned before the popup is used.
 */
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels;

public class FilePickerPopupViewModel : BaseViewModel
{
    /// <summary>
    /// Search pattern passed to GetFiles; null means *.hobo.
    /// </summary>
    private string _type;

    private ObservableCollection<IOptionItem> _files;
    private readonly IFileService _fileService;

    public void SetTypes(string type)
    {
        _type = type;
    }

    public FilePickerPopupViewModel(IFileService fileService)
    {
        Files = [];
        _fileService = fileService;
        FilePickerClosed = new Command(FilePickerClosedHandler);
        BackButtonCommand = new Command(BackButtonHandler);
        // Browsing starts at the default location, and the root is the level at which the back
        // button is hidden.
        _rootDirectory = _fileService.RootDirectory; //Parent directory
        _currentDirectory = _fileService.DetfaultLocation; // Current directory 
        if (_currentDirectory == _rootDirectory)
        {  //If both are the same show back button is false else true
            IsBackButtonVisible = false;
        }
        else
        {
            IsBackButtonVisible = true;
        }
    }

    public override void OnAppearing()
    {
        base.OnAppearing();

        GetList();

    }

    private bool _isBackButtonVisible;
    public bool IsBackButtonVisible
    {
        get => _isBackButtonVisible;
        set => SetProperty(ref _isBackButtonVisible, value);
    }

    private bool _isHOBOFilePresent;
    public bool IsHOBOFilePresent
    {
        get => _isHOBOFilePresent;
        set => SetProperty(ref _isHOBOFilePresent, value);
    }

    private string _breadcrumbs;
    public string Breadcrumbs
    {
        get => _breadcrumbs;
        set => SetProperty(ref _breadcrumbs, value);
    }

    private string _rootDirectory;
    /// <summary>
    /// Static, so the current folder is shared by all instances, although each constructor resets
    /// it to the default location.
    /// </summary>
    private static string _currentDirectory;

    private void BackButtonHandler(object obj)
    {
        // Climbs one level and hides the back button once that level is the root, which stops
        // navigation from going above it.
        _currentDirectory = System.IO.Directory.GetParent(_currentDirectory).FullName;
        if (_currentDirectory == _rootDirectory)
        {
            IsBackButtonVisible = false;
        }

        GetList();
    }

    private async void FilePickerClosedHandler(object obj)
    {
        await NavigationService.HideDialog();
        // Null tells the FileSelected listener that the picker was dismissed without a choice.
        FileSelected(null);
    }

    public Action<FileData> FileSelected;

    public ObservableCollection<IOptionItem> Files
    {
        get => _files;
        set => SetProperty(ref _files, value);
    }

    public ICommand FilePickerClosed { get; set; }
    public ICommand BackButtonCommand { get; set; }

    internal async Task FileSelectedHandler(object item)
    {
        // Each option's Value is a full path, and whether it names an existing folder decides
        // between browsing into it and selecting it.
        string filePath = (item as IOptionItem).Value as string;

        if (System.IO.Directory.Exists(filePath))
        {
            _currentDirectory = filePath;
            GetList();
            IsBackButtonVisible = true;
        }
        else
        {
            string fileName = (item as IOptionItem).Option as string;
            // Looks the file up by exact name in the current folder only to read its UTC creation
            // time, using DateTime.MinValue when it is not found. CreateDirectory returns the
            // existing folder rather than failing when it already exists.
            var fileInfo = System.IO.Directory.CreateDirectory(_currentDirectory).GetFiles()
                .FirstOrDefault(f => f.Name.Equals(fileName));
            DateTime creationDate = fileInfo is not null ? fileInfo.CreationTimeUtc : DateTime.MinValue;
            byte[] fileData = await _fileService.ReadFileAsync(filePath);
            FileData fileObject = new()
            {
                FileName = fileName,
                FilePath = filePath,
                DataArray = fileData,
                CreationTimeUTC = creationDate
            };
            // The file bytes are already loaded when the dialog is hidden and the callback runs.
            await NavigationService.HideDialog();
            FileSelected(fileObject);
        }
    }

    static readonly string[] suffixes =
    [ "Bytes", "KB", "MB", "GB", "TB", "PB" ];
    /// <summary>
    /// Divides by 1024 while the rounded quotient is at least 1, counting the steps to pick a
    /// suffix. Decimal Math.Round rounds halves to even, so 512 bytes stays 512.0Bytes while 513
    /// bytes becomes 0.5KB, and 1536 bytes gives 1.5KB.
    /// </summary>
    public static string FormatSize(Int64 bytes)
    {
        int counter = 0;
        decimal number = (decimal)bytes;
        while (Math.Round(number / 1024) >= 1)
        {
            number = number / 1024;
            counter++;
        }

        return string.Format("{0:n1}{1}", number, suffixes[counter]);
    }

    internal void GetList()
    {
        // Files is cleared at once; the background task then builds a new list and replaces the
        // whole collection rather than adding to the cleared one.
        Files.Clear();

        Task.Run(async () =>
       {
           GenerateBreadcrumbs();
           // CreateDirectory returns the folder's info, creating the folder first if it is
           // missing.
           var parentDirectory = Directory.CreateDirectory(_currentDirectory);
           var files = parentDirectory.GetFiles(_type == null ? "*.hobo" : _type, SearchOption.TopDirectoryOnly);
           // Subfolders whose names begin with a dot are left out.
           var directories = parentDirectory.GetDirectories().Where(s => s.Name.Substring(0, 1) != ".").ToList();
           List<OptionItem> items = new();

            // Sorting newest first
            files = [.. files.OrderByDescending(f => f.LastWriteTime)];
           // Only files get OptionKey values, numbered in sorted order, so File0 is the most
           // recently written file.
           int i = 0;
           foreach (var file in files)
           {
               items.Add(new OptionItem()
               {
                   Option = Path.GetFileName(file.Name),
                   Value = file.FullName,
                   OptionKey = $"File{i}",
                   OptionDescription = AppResources.LabelSize + " : " + FormatSize(file.Length) + "\n" + AppResources.LabelCreatedOn
                                + " : " + file.CreationTime.ToString("MM/dd/yyyy HH:mm:ss"),
                   Icon = "\uE01B"
               });
               i++;
           }
           foreach (var directory in directories)
           {
               items.Add(new OptionItem()
               {
                   Option = Path.GetFileName(directory.Name), Value = directory.FullName, Icon = "\uE019"
               });
           }
           Files = new ObservableCollection<IOptionItem>(items);
           // True when the list has any entry, folders included, not only matching files.
           IsHOBOFilePresent = Files.Any();
       });
    }
    private void GenerateBreadcrumbs()
    {
        // Removes the first occurrence of the root path from the current path. For root /data/app
        // and current /data/app/Logs/Old, the remainder /Logs/Old becomes Logs ❯ Old. A remainder
        // of two characters or fewer, such as the empty string at the root, clears the
        // breadcrumbs.
        var breadcrumbs = (_currentDirectory as string).Remove(_currentDirectory.IndexOf(_rootDirectory, StringComparison.CurrentCulture), _rootDirectory.Length);
        if (breadcrumbs.Length > 2)
        {
            breadcrumbs = breadcrumbs.Substring(1); // trimming
            Breadcrumbs = breadcrumbs.Replace("/", " ❯ ");
        }
        else
        {
            Breadcrumbs = "";
        }
    }
}
