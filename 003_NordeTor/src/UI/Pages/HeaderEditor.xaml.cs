/*
 * Lets a user open a HOBO data file, view and edit its header tags in a table, and save a rebuilt
 * copy. Opening picks a file through the file service, parses the tags that follow its 4 leading
 * bytes into tagList, and draws one table row per tag. Two-way bindings in each row write edits to
 * the tag number, length and data back into the tag objects. Add, delete and refresh change
 * tagList and call RefreshTagList, which rebuilds edited tags, rewrites TAG_END_OF_HEADER to the
 * new header size and redraws the table; handlers map a row's position to a tagList index, so the
 * two must keep the same order. Saving repeats the size count on the current list, moves the start
 * of data to a multiple of 4, and writes the header, padding and the original data tail to a new
 * file. data, tagList and StartOfData are set by parsing, so refresh and save have nothing to work
 * on until a file has been opened.
 */
using System;
using System.Collections.Generic;
using LightInject;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using LorraVex.Common.HOBO;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;

namespace NordeTor.UI.Pages;

public partial class HeaderEditor : ContentPage
{
    /// <summary>
    /// Resolved from Bootstrapper.Container in the constructor; it shows the pick dialog when a
    /// file is opened and the save dialog when one is saved.
    /// </summary>
    private readonly IFileService _fileService;

    /// <summary>
    /// Its Root is replaced with a new TableRoot on every parse and refresh, so all rows, buttons
    /// and bindings are rebuilt each time rather than edited in place.
    /// </summary>
    TableView table;
    StackLayout layout;
    TableSection dataSection;

    /// <summary>
    /// Bytes of the opened file, kept whole: parsing reads tags from offset 4, RefreshTagList can
    /// pass them to UpdateHeaderTagList, and saving copies the 4 leading bytes and everything from
    /// StartOfData onward out of them.
    /// </summary>
    byte[] data;
    /// <summary>
    /// Passed to the tag factory together with the bytes when the file is parsed.
    /// </summary>
    string filename;
    string filepath;
    /// <summary>
    /// Working list of header tags. Its order must match the table rows, because the delete, add
    /// and tap handlers use a row's position as an index into this list.
    /// </summary>
    List<HOBOHeaderTag> tagList;

    /// <summary>
    /// Offset of the data that follows the header, read from TAG_START_OF_DATA when a file is
    /// parsed. If the file has no such tag, the value from the previous file stays, or 0 before any
    /// file is parsed. Saving copies the data from this point, and keeps it as the length of the
    /// header area only when the tag reads 4096 or is missing.
    /// </summary>
    uint StartOfData;

    /// <summary>
    /// Builds the page in code, with the three buttons stacked above the table; the table has no
    /// rows until a file is parsed.
    /// </summary>
    public HeaderEditor()
    {
        InitializeComponent();

        StackLayout mainLayout = new StackLayout();

        Button parseButton = new Button();
        parseButton.Text = "Open Datafile";
        parseButton.Clicked += OnParseButtonClicked;

        Button refreshButton = new Button();
        refreshButton.Text = "Refresh";
        refreshButton.Clicked += OnRefreshButtonClicked;

        Button saveButton = new Button();
        saveButton.Text = "Save Data";
        saveButton.Clicked += OnSaveButtonClicked;

        table = new TableView { Intent = TableIntent.Settings };
        table.Intent = TableIntent.Data;

        layout = new StackLayout { Orientation = StackOrientation.Horizontal };
        Label headerLabel = new Label { Text = "TAG STRING", HorizontalOptions = LayoutOptions.EndAndExpand };
        Label tagsLabel = new Label { Text = "TAG BYTES", HorizontalOptions = LayoutOptions.EndAndExpand };
        Label sizeLabel = new Label { Text = "SIZE", HorizontalOptions = LayoutOptions.EndAndExpand };
        Label valuesLabel = new Label { Text = "VALUE" };

        layout.Children.Add(headerLabel);
        layout.Children.Add(tagsLabel);
        layout.Children.Add(sizeLabel);
        layout.Children.Add(valuesLabel);

        mainLayout.Children.Add(parseButton);
        mainLayout.Children.Add(refreshButton);
        mainLayout.Children.Add(saveButton);
        mainLayout.Children.Add(table);

        Content = mainLayout;

        _fileService = Bootstrapper.Container.GetInstance<IFileService>();

    }

    /// <summary>
    /// Picks a file and replaces data, filename and filepath without parsing it, so tagList, the
    /// table and StartOfData still describe the earlier file. A pick that throws, or that returns
    /// null, ends the handler before any field changes.
    /// </summary>
    private async void OnFileButtonClicked(object sender, EventArgs e)
    {
        try
        {
            FileData fileData = await _fileService.PickFile();

            data = fileData.DataArray;
            filename = fileData.FileName;
            filepath = fileData.FilePath;
        }
        catch (Exception)
        {
            return;
        }
    }

    /// <summary>
    /// Opens a file and draws its header tags. The file fields are replaced before parsing, so if
    /// parsing then throws, data and filename belong to the new file while tagList and the table
    /// still show the old one.
    /// </summary>
    private async void OnParseButtonClicked(object sender, EventArgs e)
    {
        try
        {
            FileData fileData = await _fileService.PickFile();

            data = fileData.DataArray;
            filename = fileData.FileName;
            filepath = fileData.FilePath;
        }
        catch (Exception)
        {
            return;
        }


        try
        {
            // Parsing starts at offset 4, after the file's leading bytes; the factory gets the
            // file name along with the bytes, and the tag it returns produces the list of all
            // tags.
            HOBOHeaderTag headerTag = HOBOHeaderTagFactory.CreateLoggerSpecificHoboHeaderTag(data,filename,4u);
            tagList = headerTag.GetHeaderTagList(data, 4u);
        }
        catch (Exception)
        {
            return;
        }

        bool inChannel=false;
        // A fresh root and section replace whatever the table showed, so a second parse shows only
        // the new file's tags.
        TableRoot root = new TableRoot();
        table.Root = root;
        TableSection section = new TableSection("HOBO Tags");
        dataSection = section;
        root.Add(section);

        // Channel colors are used in turn: the first TAG_CHANNEL gets DarkMagenta, the second
        // DarkRed, and the fifth wraps back to DarkMagenta. The index starts at -1 so that the
        // first channel's increment lands on 0.
        Color[] selectedColorPath = new Color[] { Colors.DarkMagenta, Colors.DarkRed, Colors.DarkGreen, Colors.DarkBlue };
        int selectedColorPathIndex = -1;

        foreach (HOBOHeaderTag tag in tagList)
        {
            // StartOfData is taken while drawing, so it reflects the file as opened; refreshing
            // and saving never write this field.
            if (tag.GetTagName().Equals("TAG_START_OF_DATA")) StartOfData = tag.GetBytesAsUnsignedInt32();

            // Six columns per row: delete and add buttons, the tag name, then entries for tag
            // number, data length and data, with the last column taking the remaining width.
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 260 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 75 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 75 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            Button deleteButton = new Button { 
                ImageSource= "Assets/delete_32_32.png",
                HorizontalOptions = LayoutOptions.Center,  
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            deleteButton.Clicked += OnDeleteButtonClicked;
            grid.Add(deleteButton, 0, 0);

            Button addButton = new Button { 
                ImageSource = "Assets/add_32_32.png", 
                HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.CenterAndExpand 
            };
            addButton.Clicked += OnAddButtonClicked;
            grid.Add(addButton, 1, 0);

            string tagName = tag.GetTagName();
            Color textColor = Colors.Black;
            // inChannel is read before this row's own tag is checked below, so a TAG_CHANNEL row
            // is drawn as the rows before it and only later rows are indented and colored, the
            // closing TAG_GROUP_END included. Example: CHANNEL, A, GROUP_END, B draws A and
            // GROUP_END indented and colored, CHANNEL and B black.
            if (inChannel)
            {
                tagName = tagName.Insert(0, "    ");
                textColor = selectedColorPath[selectedColorPathIndex];
            }

            grid.Add(new Label {
                Text = tagName,
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand, 
                HorizontalTextAlignment = TextAlignment.Start, 
                VerticalTextAlignment=TextAlignment.Center
            },2,0) ;

            Entry entryHexTagNumber = new Entry
            {
                Text = tag.GetTagNumberString(),
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // With the tag as binding context and a two-way binding, text typed into the entry is
            // written back to the tag's TagNumber property; the length and data entries below do
            // the same for their properties.
            entryHexTagNumber.BindingContext = tag;
            entryHexTagNumber.SetBinding(Entry.TextProperty, new Binding("TagNumber", BindingMode.TwoWay));
            grid.Add(entryHexTagNumber, 3, 0);

            Entry entryHexTagLength = new Entry
            {
                Text = tag.GetTagLengthString(),
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            entryHexTagLength.BindingContext = tag;
            entryHexTagLength.SetBinding(Entry.TextProperty, new Binding("TagDataLength", BindingMode.TwoWay));
            grid.Add(entryHexTagLength, 4, 0);

            Entry entryHexTagData = new Entry
            {
                Text = tag.GetDataString(),
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entryHexTagData.BindingContext = tag;
            entryHexTagData.SetBinding(Entry.TextProperty, new Binding("StrDataAsString", BindingMode.TwoWay));
            grid.Add(entryHexTagData, 5, 0);

            // Rows are added in list order, which is what lets a row's position stand for its
            // index in tagList.
            section.Add(new ViewCell { View = grid });

            // Channel state changes only after the row is drawn. A TAG_CHANNEL met while already
            // inside a channel advances the color with no group end in between.
            if (tag.GetTagName().Equals("TAG_CHANNEL"))
            {
                inChannel = true;
                selectedColorPathIndex++;
                if(selectedColorPathIndex>=selectedColorPath.Length) selectedColorPathIndex = 0;
            }else if (tag.GetTagName().Equals("TAG_GROUP_END"))
            {
                inChannel = false;
            }
        }
    }

    /// <summary>
    /// Deletes the tag behind the clicked row after a yes/no confirmation, then redraws through
    /// RefreshTagList. The row is found by counting cells until one has the same Id as the clicked
    /// button's ViewCell; that count is used as the tagList index.
    /// </summary>
    private async void OnDeleteButtonClicked(object sender, EventArgs e)
    {
        
        // These casts rely on the tree built in the draw loops: the button inside the grid, the
        // grid as the ViewCell's view, and the cell under the TableView.
        Grid grdTmp = (Grid)((Button)sender).Parent;
        ViewCell vcTmp = (ViewCell)grdTmp.Parent;
        TableView tbl = (TableView)vcTmp.Parent;
        TableRoot root = (TableRoot)tbl.Root;

        foreach (TableSection section in root)
        {
            var countRecords = section.Count;
            // countRows restarts for each section; with the single section drawn here it equals
            // the row's index in tagList.
            int countRows = 0;
            foreach (Cell cell in section)
            {
                if (cell.Id == vcTmp.Id)
                {
                    string stringForDebugging = "Tag selected: " + tagList[countRows].GetTagName();
                    bool answer = await DisplayAlert(AppResources.TitleConfirm, AppResources.MessageDeleteThisTag, AppResources.ButtonYes, AppResources.ButtonNo);
                    // A no answer leaves the list and table as they are; either way the scan of
                    // the section stops at the matched cell.
                    if (answer)
                    {
                        tagList.Remove(tagList[countRows]);
                        RefreshTagList();
                    }
                    break;
                }
                else
                {
                    countRows++;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Inserts a placeholder tag built from UNSPECIFIED, 0xEEEE, 0 and ByteStream in front of the
    /// clicked row, so it takes that row's index and the clicked tag moves down one, then redraws.
    /// </summary>
    private void OnAddButtonClicked(object sender, EventArgs e)
    {
        Grid grdTmp = (Grid)((Button)sender).Parent;
        ViewCell vcTmp = (ViewCell)grdTmp.Parent;
        TableView tbl = (TableView)vcTmp.Parent;
        TableRoot root = (TableRoot)tbl.Root;

        foreach (TableSection section in root)
        {
            var countRecords = section.Count;
            int countRows = 0;
            foreach (Cell cell in section)
            {
                // The scan carries on after a match over the section that was shown before the
                // redraw; no other cell there has the same Id, so only one tag is inserted.
                if (cell.Id == vcTmp.Id)
                {
                    string stringForDebugging = "Tag selected: " + tagList[countRows].GetTagName();
                    tagList.Insert(countRows, new HOBOHeaderTag("UNSPECIFIED", 0xEEEEu, 0u, PropertyValueType.ByteStream, null));
                    RefreshTagList();
                }
                countRows++;
            }
        }
    }

    /// <summary>
    /// Shows the name of the tag whose row was tapped, found by the same position lookup as delete
    /// and add. The alert is not awaited, so the handler returns while it is still shown.
    /// </summary>
    private void ViewCell_Tapped(object sender, EventArgs e)
    {
        var cellTmp = (ViewCell)sender;
        TableView tbl = (TableView)cellTmp.Parent;
        TableRoot root = (TableRoot)tbl.Root;

        foreach (TableSection section in root)
        {
            var countRecords = section.Count;
            int countRows = 0;
            foreach (Cell cell in section)
            {
                if (cell.Id == cellTmp.Id)
                {
                    string stringForDebugging = "Tag selected: " + tagList[countRows].GetTagName();
                    DisplayAlert("Tapped", stringForDebugging, "Ok");
                }
                countRows++;
            }
        }
    }

    /// <summary>
    /// Redraws from the current tagList, picking up edits made through the bound entries.
    /// </summary>
    private void OnRefreshButtonClicked(object sender, EventArgs e)
    {
        RefreshTagList();
    }

    /// <summary>
    /// Rebuilds the tag list from its edited objects and redraws it. Every exception is swallowed;
    /// before any file is parsed tagList is null, the loop throws, and nothing changes.
    /// </summary>
    private void RefreshTagList()
    {
        try
        {
            // The count starts at the file's 4 leading bytes, which come before the tags.
            uint pendingChanges = 4;
            List<HOBOHeaderTag> updatedHeaderList = new List<HOBOHeaderTag>();
            foreach (HOBOHeaderTag tag in tagList)
            {
                
                // Edited tags are replaced with new objects built from their number, length and
                // data text; unedited ones keep their object and only refresh their byte array.
                // Either way that byte length is added to the running total.
                if (tag.HasTagBeenModified())
                {
                    // Tags that were unknown get their data text reformatted before it is read for
                    // the new tag.
                    if(tag.WasUnknownTag()) tag.ReformatDataString();

                    HOBOHeaderTag newTag = new HOBOHeaderTag(tag.GetTagName().TrimStart(' '),
                                tag.GetTagNumberString(),
                                tag.GetTagLengthString(),
                                tag.GetTagDataString());
                    updatedHeaderList.Add(newTag);
                    // pendingChanges is the 4 leading bytes plus the total byte length of all
                    // tags, that is, the size of the header.
                    pendingChanges += (uint) newTag.GetFullTagByteArray().Length;
                }
                else
                {
                    tag.UpdateFullTagByteArray();
                    updatedHeaderList.Add(tag);
                    pendingChanges += (uint)tag.GetFullTagByteArray().Length;
                }
            }

            // Reads the last element, so an empty list throws here and the catch leaves the old
            // table and list in place. When the last tag number is not 0xFFFF, the list and the
            // file bytes go to UpdateHeaderTagList and its result replaces the list.
            if (updatedHeaderList[updatedHeaderList.Count - 1].GetTagNumber() != 0xFFFF)
            {
                updatedHeaderList = HOBOHeaderTag.UpdateHeaderTagList(data, updatedHeaderList);
            }

            //Update End of Header For Byte Count
            HOBOHeaderTag endHeader = HOBOHeaderTag.FindTagInList("TAG_END_OF_HEADER", updatedHeaderList, 1);
            // The stored size is compared as decimal text; only a differing value causes a new tag
            // with the same name, number and length strings and pendingChanges as data, placed at
            // the old tag's position. Example: 4 leading bytes plus tags totalling 996 bytes store
            // "1000".
            if (endHeader != null && endHeader.GetDataString()!= Convert.ToString(pendingChanges))
            {
                HOBOHeaderTag newTag = new HOBOHeaderTag(endHeader.GetTagName().TrimStart(' '),
                                endHeader.GetTagNumberString(),
                                endHeader.GetTagLengthString(),
                                Convert.ToString(pendingChanges));
                var index = updatedHeaderList.IndexOf(endHeader);
                if (index != -1)
                {
                    updatedHeaderList[index] = newTag;
                }
            }

            //Start of Data Adjust - Always do this last!  Ensure it is modulo 4
            HOBOHeaderTag startOfData = HOBOHeaderTag.FindTagInList("TAG_START_OF_DATA", updatedHeaderList, 1);
            if (startOfData != null && startOfData.GetDataString() != "4096")
            {
                int calcSOD = 4 - ((int)pendingChanges % 4);
                uint totOffset = (uint)((uint)pendingChanges + calcSOD);
                HOBOHeaderTag newTag = new HOBOHeaderTag(startOfData.GetTagName().TrimStart(' '),
                                startOfData.GetTagNumberString(),
                                startOfData.GetTagLengthString(),
                                Convert.ToString(totOffset));
                newTag.UpdateFullTagByteArray();
            }


            // Same drawing loop as in the parse handler, run over the rebuilt list; StartOfData is
            // not read here.
            bool inChannel = false;
            TableRoot root = new TableRoot();
            table.Root = root;
            TableSection section = new TableSection("HOBO Tags");
            dataSection = section;
            root.Add(section);

            Color[] selectedColorPath = new Color[] { Colors.DarkMagenta, Colors.DarkRed, Colors.DarkGreen, Colors.DarkBlue };
            int selectedColorPathIndex = -1;

            foreach (HOBOHeaderTag tag in updatedHeaderList)
            {


                Grid grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 260 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 75 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 75 });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                Button deleteButton = new Button
                {
                    ImageSource = "Assets/delete_32_32.png",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                deleteButton.Clicked += OnDeleteButtonClicked;
                grid.Add(deleteButton, 0, 0);

                Button addButton = new Button
                {
                    ImageSource = "Assets/add_32_32.png",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                addButton.Clicked += OnAddButtonClicked;
                grid.Add(addButton, 1, 0);

                string tagName = tag.GetTagName();
                Color textColor = Colors.Black;
                if (inChannel)
                {
                    tagName = tagName.Insert(0, "    ");
                    textColor = selectedColorPath[selectedColorPathIndex];
                }

                grid.Add(new Label
                {
                    Text = tagName,
                    TextColor = textColor,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                }, 2, 0);

                Entry entryHexTagNumber = new Entry
                {
                    Text = tag.GetTagNumberString(),
                    TextColor = textColor,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                entryHexTagNumber.BindingContext = tag;
                entryHexTagNumber.SetBinding(Entry.TextProperty, new Binding("TagNumber", BindingMode.TwoWay));
                grid.Add(entryHexTagNumber, 3, 0);

                Entry entryHexTagLength = new Entry
                {
                    Text = tag.GetTagLengthString(),
                    TextColor = textColor,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                entryHexTagLength.BindingContext = tag;
                entryHexTagLength.SetBinding(Entry.TextProperty, new Binding("TagDataLength", BindingMode.TwoWay));
                grid.Add(entryHexTagLength, 4, 0);

                Entry entryHexTagData = new Entry
                {
                    Text = tag.GetDataString(),
                    TextColor = textColor,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                entryHexTagData.BindingContext = tag;
                entryHexTagData.SetBinding(Entry.TextProperty, new Binding("StrDataAsString", BindingMode.TwoWay));
                grid.Add(entryHexTagData, 5, 0);

                section.Add(new ViewCell { View = grid });

                if (tag.GetTagName().Equals("TAG_CHANNEL"))
                {
                    inChannel = true;
                    selectedColorPathIndex++;
                    if (selectedColorPathIndex >= selectedColorPath.Length) selectedColorPathIndex = 0;
                }
                else if (tag.GetTagName().Equals("TAG_GROUP_END"))
                {
                    inChannel = false;
                }
            }
            // The list is swapped only after every row is drawn, keeping row positions and list
            // indexes in step for the next delete or add.
            tagList = updatedHeaderList;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Writes a copy of the file made of its 4 leading bytes and the current tags, then 0xFF
    /// padding up to the start of data that the saved TAG_START_OF_DATA gives, then the original
    /// bytes from StartOfData onward. It is offered as HOBOFileMod.hobo, and any exception is swallowed.
    /// </summary>
    private async void OnSaveButtonClicked(object sender, EventArgs e)
    {
        try
        {
            // The count starts at 4 for the file's leading bytes, as in RefreshTagList.
            uint pendingChanges = 4;
            List<HOBOHeaderTag> updatedHeaderList = new List<HOBOHeaderTag>();
            foreach (HOBOHeaderTag tag in tagList)
            {

                // Same rebuild as in RefreshTagList but without ReformatDataString or
                // UpdateHeaderTagList, and the result is never stored back into tagList, so the
                // page keeps its list.
                if (tag.HasTagBeenModified())
                {
                    HOBOHeaderTag newTag = new HOBOHeaderTag(tag.GetTagName().TrimStart(' '),
                                tag.GetTagNumberString(),
                                tag.GetTagLengthString(),
                                tag.GetTagDataString());
                    updatedHeaderList.Add(newTag);
                    pendingChanges += (uint)newTag.GetFullTagByteArray().Length;
                }
                else
                {
                    tag.UpdateFullTagByteArray();
                    updatedHeaderList.Add(tag);
                    pendingChanges += (uint)tag.GetFullTagByteArray().Length;
                }
            }

            //Update End of Header For Byte Count
            HOBOHeaderTag endHeader = HOBOHeaderTag.FindTagInList("TAG_END_OF_HEADER", updatedHeaderList, 1);
            // Same end-of-header rewrite as in RefreshTagList, so the saved TAG_END_OF_HEADER
            // carries the header size counted above.
            if (endHeader != null && endHeader.GetDataString() != Convert.ToString(pendingChanges))
            {
                HOBOHeaderTag newTag = new HOBOHeaderTag(endHeader.GetTagName().TrimStart(' '),
                                endHeader.GetTagNumberString(),
                                endHeader.GetTagLengthString(),
                                Convert.ToString(pendingChanges));
                var index = updatedHeaderList.IndexOf(endHeader);
                if (index != -1)
                {
                    updatedHeaderList[index] = newTag;
                }
            }

            //Start of Data Adjust - Always do this last!  Ensure it is modulo 4
            uint newStartOfData = StartOfData;
            HOBOHeaderTag startOfData = HOBOHeaderTag.FindTagInList("TAG_START_OF_DATA", updatedHeaderList, 1);
            // Unless the tag reads 4096, the start of data becomes the header size rounded up to
            // the next multiple of 4, always moving forward by 1 to 4 bytes: 1000 gives 4 - 0 = 4
            // and so 1004, 1001 gives 3 and so 1004, 1003 gives 1 and so 1004.
            if (startOfData != null && startOfData.GetDataString() != "4096")
            {
                int calcSOD = 4 - ((int)pendingChanges % 4);
                uint totOffset = (uint)((uint)pendingChanges + calcSOD);
                HOBOHeaderTag newTag = new HOBOHeaderTag(startOfData.GetTagName().TrimStart(' '),
                                startOfData.GetTagNumberString(),
                                startOfData.GetTagLengthString(),
                                Convert.ToString(totOffset));
                newTag.UpdateFullTagByteArray();
                // The new tag takes the old one's place in the list, and newStartOfData follows
                // it, so the padding and data copy below line up with what the saved header says.
                updatedHeaderList[updatedHeaderList.IndexOf(startOfData)] = newTag;
                newStartOfData = totOffset;
            }



            // diff is the number of padding bytes between the end of the header and the data. For
            // example, a 1000-byte header with a new start of data of 1004 gives 4.
            var diff = newStartOfData - pendingChanges;

            // The buffer length is pendingChanges + (newStartOfData − pendingChanges) + (data.Length
            // − StartOfData), the new header area followed by the original data. In the example
            // above, with an original StartOfData of 1024, that is 1000 + 4 + (data.Length − 1024).
            byte[] fbytes = new byte[pendingChanges + diff + (data.Length-StartOfData)];

            // The file's 4 leading bytes are kept, and the tags follow them, where parsing starts.
            Array.Copy(data, 0, fbytes, 0, 4);
            // iterator is the write position, starting after the 4 leading bytes; each tag's full
            // byte array is written in list order right after the previous one, and the padding
            // starts where the last tag ends.
            int iterator = 4;
            foreach(var tag in updatedHeaderList)
            {
                var tagBody = tag.GetFullTagByteArray();
                Array.Copy(tagBody, 0, fbytes, iterator, tagBody.Length);
                iterator = iterator + tagBody.Length;
            }

            // The padding is filled with 0xFF so the data begins exactly at the new start of data.
            while(diff-->0)
            {
                fbytes[iterator++] = 0xFF;
            }

            // checked throws if the new start of data does not fit in an int, and the catch then
            // ends the save.
            int start = checked((int)newStartOfData);
            // The data is read from its offset in the source file and written at the new start of
            // data.
            Array.Copy(data, (int.Parse(StartOfData.ToString())), fbytes, start, int.Parse((data.Length - StartOfData).ToString()));


            // The finished buffer goes to the file service's save dialog. data, tagList and
            // StartOfData are not reassigned, so saving again starts from the same opened bytes
            // and the current tags.
            await _fileService.PickSaveFile(fbytes, "HOBOFileMod.hobo", "");


        }
        catch (Exception)
        {
        }
    }
}
