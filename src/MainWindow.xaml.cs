/*
 * Copies bundled JSON prompt packs into a per-user folder, loads them into prompts grouped by
 * category, adds locked preview entries for packs not installed, and opens on the video category.
 * A category button fills the list, a prompt click builds one labeled text box per input field
 * into inputBoxes, and the create button replaces each {label} in the template with that box's
 * text. _selectedPromptItem and inputBoxes carry state from prompt click to prompt creation. The
 * favorite title set is shared with FavoriteConverter and saved on each toggle. LoadPrompts fills
 * installedPacks before adding previews, since a preview is dropped when its pack is installed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;

namespace PromptLumina
{
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Prompt picked in the list. Set by Prompt_Click and read by GenerateInputs and
        /// CreatePrompt_Click, and null until the first pick, in which case both of those return
        /// early.
        /// </summary>
        private PromptItem? _selectedPromptItem;
        /// <summary>
        /// A pack counts as unlocked when its ID is in installedPacks, which LoadPrompts fills from
        /// pack file names and from the id of single-object files. For example,
        /// Packs/youtube_cta.json unlocks "youtube_cta".
        /// </summary>
        private bool IsUnlocked(string requiredPack)
        {
            return installedPacks.Contains(requiredPack);
        }

        /// <summary>
        /// Text of the last clicked category button, used as the key into promptData.
        /// </summary>
        private string _selectedCategory = "";
        private static readonly string AppDataDirectory =
    Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "PromptLumina"
    );

        /// <summary>
        /// Writable pack folder. Packs shipped beside the executable are copied here, and only this
        /// folder is read when loading.
        /// </summary>
        private static readonly string PackDirectory =
    Path.Combine(AppDataDirectory, "Packs");

        /// <summary>
        /// Only the file's existence is checked: once it exists, the startup popup stays hidden on
        /// later launches. Its content is never read.
        /// </summary>
        private static readonly string FlagPath =
            Path.Combine(AppDataDirectory, "first_launch.flag");

        /// <summary>
        /// Category name to prompts in load order, with locked previews appended. LoadPrompts
        /// clears and rebuilds it.
        /// </summary>
        private Dictionary<string, List<PromptItem>> promptData
            = new Dictionary<string, List<PromptItem>>();

        private static readonly string FavoritesPath =
    Path.Combine(AppDataDirectory, "favorites.json");

        /// <summary>
        /// Favorites are keyed by title, so two prompts with the same title share one favorite
        /// state.
        /// </summary>
        private HashSet<string> favoriteList = new HashSet<string>();
        private HashSet<string> installedPacks = new HashSet<string>();
        /// <summary>
        /// Label to text box for the prompt now shown. GenerateInputs rebuilds it, and
        /// CreatePrompt_Click reads it.
        /// </summary>
        private Dictionary<string, TextBox> inputBoxes = new Dictionary<string, TextBox>();
        public MainWindow()
        {
            InitializeComponent();

            // Must run before the flag is written: creating the Packs folder also creates the app
            // data folder that holds the flag file.
            InitializeAppData();

            //  初回起動だけ表示
            if (!File.Exists(FlagPath))
            {
                StartupPopup.Visibility = Visibility.Visible;
                // A failed write is ignored, so the popup simply shows again on the next launch.
                try { File.WriteAllText(FlagPath, "launched"); } catch { }
            }
            else
            {
                StartupPopup.Visibility = Visibility.Collapsed;
            }
           FavoriteConverter.Favorites = favoriteList;

            // Prompts load before the category click below so the first list has data.
            // LoadFavorites replaces favoriteList with a new set and points the converter at it.
            LoadPrompts();
            LoadFavorites();
            // Selects the video category in code by passing its button as the sender, which also
            // highlights it.
            Category_Click(VideoCategoryButton, new RoutedEventArgs());
        }

        /// <summary>
        /// Copies each bundled *.json pack that is not yet in the per-user folder. Existing files
        /// are never overwritten, so a per-user copy wins over a newer bundled file with the same
        /// name. With no bundled folder, only the empty pack folder is made.
        /// </summary>
        private void InitializeAppData()
        {
            Directory.CreateDirectory(PackDirectory);

            string bundledPackDirectory =
                Path.Combine(AppContext.BaseDirectory, "Packs");

            if (!Directory.Exists(bundledPackDirectory))
            {
                return;
            }

            foreach (string bundledFile in Directory.GetFiles(bundledPackDirectory, "*.json"))
            {
                string appDataFile =
                    Path.Combine(PackDirectory, Path.GetFileName(bundledFile));

                if (!File.Exists(appDataFile))
                {
                    File.Copy(bundledFile, appDataFile);
                }
            }
        }

        //////////////////////////
        // カテゴリ選択
        //////////////////////////
        private void Category_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;

            // The button text must match a pack's category string exactly to find prompts. An
            // unmatched, non-favorites category leaves the list showing its previous items.
            _selectedCategory = button.Content?.ToString() ?? "";

            SelectedCategoryText.Text = _selectedCategory;

            ShowPanel();
            ShowPromptList();

            // The favorites view is a new flattened list, filtered by title across all categories
            // and including locked previews. Favorites toggled while it is shown don't add or
            // remove rows until the category is clicked again.
            if (_selectedCategory == "お気に入り プロンプト")
            {
                PromptList.ItemsSource =
                    promptData
                    .SelectMany(category => category.Value)
                    .Where(item => favoriteList.Contains(item.Title))
                    .ToList();
            }
            else if (promptData.ContainsKey(_selectedCategory))
            {
                // Binds the category's own list object, not a copy.
                PromptList.ItemsSource = promptData[_selectedCategory];
            }

            // Clears the local background of every direct Button child of CategoryPanel, so only
            // the clicked button stays navy.
            foreach (var child in CategoryPanel.Children)
            {
                if (child is Button btn)
                {
                    btn.ClearValue(Button.BackgroundProperty);
                }
            }

            button.Background = new SolidColorBrush(Colors.Navy);
        }

        private void StartApp_Click(object sender, RoutedEventArgs e)
        {
            StartupPopup.Visibility = Visibility.Collapsed;
        }
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            StartupPopup.Visibility = Visibility.Visible;
        }

        //////////////////////////
        // お気に入り
        //////////////////////////
        private void Favorite_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                // The button's Tag carries the prompt title, which is the favorites key. A second
                // click on the same title removes it.
                string title = button.Tag?.ToString() ?? "";

                if (!string.IsNullOrEmpty(title))
                {
                    if (!favoriteList.Contains(title))
                    {
                        favoriteList.Add(title);
                    }
                    else
                    {
                        favoriteList.Remove(title);
                    }

                    // Forces the list to rebind so FavoriteConverter re-evaluates each row against
                    // the changed set.
                    PromptList.Items.Refresh();
                }
            }
            // Runs even when the sender is not a button or the title is empty, then rewriting the
            // unchanged set.
            SaveFavorites();
        }
        //////////////////////////
        // プロンプトクリック
        //////////////////////////
        private void Prompt_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;

            // Each list row's DataContext is the bound PromptItem.
            PromptItem? item = button.DataContext as PromptItem;
            if (item == null) return;

            // A pro item whose pack is missing opens a web page and never reaches the input panel.
            // This covers every preview from AddProPreview, whose Template is empty.
            if (item.IsPro && !IsUnlocked(item.RequiredPack))
            {
                // UseShellExecute lets the shell open the address in the default browser rather
                // than treat it as an executable.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "https://store.example/tools-marketing/app/",
                    UseShellExecute = true
                });
                return;
            }

            _selectedPromptItem = item;

            InputPromptTitle.Text = item.Title;

            GenerateInputs();
            ShowInput();
        }

        //////////////////////////
        // 入力欄生成
        //////////////////////////
        private void GenerateInputs()
        {
            // Cleared before the null check, so a null selection leaves an empty panel and no
            // stale boxes from the previous prompt.
            DynamicInputPanel.Children.Clear();
            inputBoxes.Clear();

            if (_selectedPromptItem == null)
            {
                return;
            }

            // InputFieldsX wins when it has entries. Otherwise each InputFields string becomes a
            // field with no placeholder, so ["Topic"] gives one box labeled Topic.
            List<InputFieldItemX> inputItems =
                _selectedPromptItem.InputFieldsX != null && _selectedPromptItem.InputFieldsX.Count > 0
                    ? _selectedPromptItem.InputFieldsX
                    : _selectedPromptItem.InputFields
                        .Select(x => new InputFieldItemX
                        {
                            Label = x,
                            Placeholder = ""
                        })
                        .ToList();

            foreach (var input in inputItems)
            {
                string label = input.Label;
                string placeholder = input.Placeholder;

                TextBlock text = new TextBlock
                {
                    Text = label,
                    Foreground = Brushes.White,
                    FontSize = 15,
                    Margin = new Thickness(0, 10, 0, 5)
                };

                // Multiline box: Enter adds a newline and long text wraps.
                TextBox textBox = new TextBox
                {
                    MinHeight = 36,
                    FontSize = 15,
                    Padding = new Thickness(10, 5, 10, 5),
                    Background = Brushes.White,
                    BorderBrush = Brushes.Transparent,
                    Margin = new Thickness(0, 0, 0, 10),
                    AcceptsReturn = true,
                    TextWrapping = TextWrapping.Wrap
                };

                // Placeholder text is shown in gray. Focus clears it only while the text still
                // equals the placeholder. Leaving a blank or whitespace-only box restores it.
                if (!string.IsNullOrEmpty(placeholder))
                {
                    textBox.Text = placeholder;
                    textBox.Foreground = Brushes.Gray;

                    // The handlers capture this iteration's textBox and placeholder, so each box
                    // restores its own hint.
                    textBox.GotFocus += (s, e) =>
                    {
                        if (textBox.Text == placeholder)
                        {
                            textBox.Text = "";
                            textBox.Foreground = Brushes.Black;
                        }
                    };

                    textBox.LostFocus += (s, e) =>
                    {
                        if (string.IsNullOrWhiteSpace(textBox.Text))
                        {
                            textBox.Text = placeholder;
                            textBox.Foreground = Brushes.Gray;
                        }
                    };
                }

                DynamicInputPanel.Children.Add(text);
                DynamicInputPanel.Children.Add(textBox);

                // Keyed by label, so with a duplicated label both boxes are shown but only the
                // last one feeds the template.
                inputBoxes[label] = textBox;
            }
        }
        //////////////////////////
        // プロンプト生成
        //////////////////////////
        private void CreatePrompt_Click(
            object sender,
            RoutedEventArgs e)
        {
            if (_selectedPromptItem == null)
            {
                return;
            }

            ResultPromptTitle.Text = _selectedPromptItem.Title;

            // ===== 入力値取得 =====

            Dictionary<string, string> inputValues =
                new Dictionary<string, string>();

            foreach (var pair in inputBoxes)
            {
                // Surrounding whitespace, including newlines, is trimmed before substitution.
                string value = pair.Value.Text.Trim();

                // A box still showing its hint keeps the Gray foreground set in GenerateInputs, so
                // its hint text counts as an empty value.
                if (pair.Value.Foreground == Brushes.Gray)
                {
                    value = "";
                }

                inputValues[pair.Key] = value;
            }

            // ===== テンプレート展開 =====

            string generatedText =
                _selectedPromptItem.Template;

            // Replaces every occurrence of {label}: with topic = "cats", "About {topic}, {topic}!"
            // becomes "About cats, cats!". Braces with no matching label stay as literal text, and
            // a value that contains {other} can itself be replaced by a later label.
            foreach (string label in inputValues.Keys)
            {
                generatedText =
                    generatedText.Replace(
                        "{" + label + "}",
                        inputValues[label]
                    );
            }

            // ===== 画面反映 =====

            ResultTextBox.Text = generatedText;

            // Clears the message from an earlier copy so it only appears after copying this
            // result.
            CopyMessageText.Text = "";

            ShowResult();
        }
        //////////////////////////
        // コピー
        //////////////////////////
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the result box's current text.
            Clipboard.SetText(ResultTextBox.Text);
            CopyMessageText.Text = "コピーしました！";
        }

        //////////////////////////
        // 戻る
        //////////////////////////
        private void BackToList_Click(object sender, RoutedEventArgs e)
        {
            ShowPromptList();
        }

        private void BackToInput_Click(object sender, RoutedEventArgs e)
        {
            ShowInput();
        }

        //////////////////////////
        // 表示切替
        //////////////////////////
        private void ShowPromptList()
        {
            // The three panels are exclusive: each Show method makes exactly one visible.
            PromptListPanel.Visibility = Visibility.Visible;
            InputPanel.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Collapsed;
        }

        private void ShowInput()
        {
            PromptListPanel.Visibility = Visibility.Collapsed;
            InputPanel.Visibility = Visibility.Visible;
            ResultPanel.Visibility = Visibility.Collapsed;
        }

        private void ShowResult()
        {
            PromptListPanel.Visibility = Visibility.Collapsed;
            InputPanel.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Visible;
        }

        //////////////////////////
        // アニメーション
        //////////////////////////
        private void ShowPanel()
        {
            // Slides the panel in from 800 units right of its place to 0 over 250 ms. The
            // animation holds its final value when it ends.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = 800,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(250)
            };

            PanelTransform.BeginAnimation(TranslateTransform.XProperty, animation);
        }

        private void HidePanel()
        {
            // Reverse slide, from 0 out to 800, in 200 ms.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = 0,
                To = 800,
                Duration = TimeSpan.FromMilliseconds(200)
            };

            PanelTransform.BeginAnimation(TranslateTransform.XProperty, animation);
        }

        //////////////////////////
        // お気に入り保存
        //////////////////////////
        private void SaveFavorites()
        {
            // Saved as a JSON array of titles, replacing the whole file on every toggle.
            string json = JsonSerializer.Serialize(favoriteList);

            File.WriteAllText(FavoritesPath, json);
        }

        //////////////////////////
        // お気に入り読み込み
        //////////////////////////
        private void LoadFavorites()
        {
            // With no file, the current set stays as it is.
            if (File.Exists(FavoritesPath))
            {
                // A file holding JSON null, or one that is damaged or unreadable, yields an empty
                // set.
                try
                {
                    string json = File.ReadAllText(FavoritesPath);

                    favoriteList =
                        JsonSerializer.Deserialize<HashSet<string>>(json)
                        ?? new HashSet<string>();
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
                {
                    favoriteList = new HashSet<string>();
                }
            }

            // Deserializing makes a new set object, so the converter must be pointed at it again.
            FavoriteConverter.Favorites = favoriteList;
        }

        private void Pack_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://store.example/tools-marketing/app/",
                UseShellExecute = true
            });
        }

        private void LoadPrompts()
        {
            // Both collections are rebuilt from scratch, so a reload drops packs whose files are
            // gone.
            promptData.Clear();
            installedPacks.Clear();

            if (!Directory.Exists(PackDirectory))
            {
                return;
            }

            string[] files = Directory.GetFiles(PackDirectory, "*.json");

            foreach (string file in files)
            {
                string packId = Path.GetFileNameWithoutExtension(file);

                // The file name is marked installed before parsing, so even a malformed or skipped
                // youtube_cta.json unlocks "youtube_cta" and hides that preview.
                installedPacks.Add(packId);

                List<PromptItem>? loadedItems;

                try
                {
                    loadedItems = LoadPromptItems(file);
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
                {
                    // An unreadable or malformed file is skipped like one with an unknown root.
                    continue;
                }

                if (loadedItems == null)
                {
                    continue;
                }

                // Items are grouped by their Category string, and a new list is made on a
                // category's first item.
                foreach (PromptItem item in loadedItems)
                {
                    if (!promptData.ContainsKey(item.Category))
                    {
                        promptData[item.Category] = new List<PromptItem>();
                    }

                    promptData[item.Category].Add(item);
                }
            }

            // Previews run after all files so installedPacks is complete. Each one is skipped when
            // its pack ID is installed, and otherwise appended after that category's loaded items.
            AddProPreview(
                "動画系 プロンプト",
                "チャンネル登録を増やす締め言葉",
                "youtube_cta"
            );

            AddProPreview(
                "動画系 プロンプト",
                "高評価されやすい一言",
                "youtube_like"
            );

            AddProPreview(
                "動画系 プロンプト",
                "最後まで見られる動画構成",
                "youtube_structure"
            );

            AddProPreview(
                "動画系 プロンプト",
                "わかりやすい概要欄作成",
                "youtube_description"
            );

            AddProPreview(
                "動画系 プロンプト",
                "60秒ショート動画台本",
                "youtube_shorts"
            );

            AddProPreview(
                "動画系 プロンプト",
                "バズタイトル生成",
                "youtube_title"
            );

            AddProPreview(
                "動画系 プロンプト",
                "サムネ文字＆構図作成",
                "youtube_thumbnail"
            );

            AddProPreview(
                "動画系 プロンプト",
                "SEO特化型動画台本",
                "youtube_seo"
            );

            AddProPreview(
                "動画系 プロンプト",
                "感情系ストーリー台本",
                "youtube_story"
            );

            AddProPreview(
                "動画系 プロンプト",
                "視聴者を引き込む動画構成",
                "youtube_hook"
            );

            AddProPreview(
                "文章系 プロンプト",
                "Googleに刺さるSEO記事",
                "blog_seo"
            );

            AddProPreview(
                "文章系 プロンプト",
                "「冒頭３行」引き込む導入文",
                "blog_intro"
            );

            AddProPreview(
                "文章系 プロンプト",
                "最後まで読み飛ばされない記事構成",
                "blog_structure"
            );

            AddProPreview(
                "文章系 プロンプト",
                "買いたくなるレビュー記事",
                "blog_review"
            );

            AddProPreview(
                "文章系 プロンプト",
                "「どっちがいい？」比較記事",
                "blog_compare"
            );

            AddProPreview(
                "文章系 プロンプト",
                "書き出しに迷わないブログ冒頭テンプレ",
                "blog_opening"
            );

            AddProPreview(
                "文章系 プロンプト",
                "自然にクリックされるアフィリ記事",
                "blog_affiliate"
            );

            AddProPreview(
                "文章系 プロンプト",
                "スッと頭に入る解説記事",
                "blog_explain"
            );

            AddProPreview(
                "文章系 プロンプト",
                "思わずクリックしたくなる記事タイトル",
                "blog_title"
            );

            AddProPreview(
                "文章系 プロンプト",
                "次回も読みたくなる締め文章",
                "blog_ending"
            );

            AddProPreview(
                "メール系 プロンプト",
                "失礼にならないお断りメール",
                "mail_refusal"
            );

            AddProPreview(
                "メール系 プロンプト",
                "角が立たない値下げ交渉メール",
                "mail_decline"
            );

            AddProPreview(
                "メール系 プロンプト",
                "やわらかく伝える謝罪メール",
                "mail_apology"
            );

            AddProPreview(
                "メール系 プロンプト",
                "自然にお願いできる依頼メール",
                "mail_request"
            );

            AddProPreview(
                "メール系 プロンプト",
                "相手に伝わりやすい確認メール",
                "mail_confirm"
            );

            AddProPreview(
                "メール系 プロンプト",
                "失礼に見えない催促メール",
                "mail_reminder"
            );

            AddProPreview(
                "メール系 プロンプト",
                "印象が良くなるお礼メール",
                "mail_thanks"
            );

            AddProPreview(
                "メール系 プロンプト",
                "初対面でも安心な挨拶メール",
                "mail_greeting"
            );

            AddProPreview(
                "メール系 プロンプト",
                "返信しやすい問い合わせメール",
                "mail_contact"
            );

            // The trailing space stays in this title, and so in its favorites key.
            AddProPreview(
                "メール系 プロンプト",
                "一発で伝わるビジネスメール ",
                "mail_business"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "バズるXポスト文作成",
                "sns_x_post"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "フォローされるプロフィール文",
                "sns_profile"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "保存されるInstagramキャプション",
                "sns_instagram"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "最後まで読まれるスレッド構成",
                "sns_thread"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "好印象を残すコメント返信",
                "sns_reply"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "自然にフォローされる締め言葉",
                "sns_cta"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "拡散されるハッシュタグ設計",
                "sns_hashtag"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "スクロールが止まる冒頭の一文",
                "sns_hook"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "バズり投稿を分析する視点テンプレ",
                "sns_vas"
            );

            AddProPreview(
                "SNS系 プロンプト",
                "一言で伝わる自己紹介文",
                "sns_profile_bio"
            );
        }

        /// <summary>
        /// Reads one pack file in either of two forms, returning null for any other root kind or an
        /// incomplete object. Invalid JSON throws JsonException from Parse, which LoadPrompts
        /// catches.
        /// </summary>
        private List<PromptItem>? LoadPromptItems(string file)
        {
            string json = File.ReadAllText(file);

            using JsonDocument document =
                JsonDocument.Parse(json);

            if (document.RootElement.ValueKind == JsonValueKind.Array)
            {
                // An array root is deserialized straight into PromptItem objects. Its keys must
                // match the C# property names, since the serializer's default matching is
                // case-sensitive. These items' ids are not added to installedPacks.
                return JsonSerializer.Deserialize<List<PromptItem>>(json);
            }

            if (document.RootElement.ValueKind != JsonValueKind.Object)
            {
                return null;
            }

            // An object root is mapped by hand from lowercase keys, with "prompt" feeding
            // Template.
            JsonElement root = document.RootElement;

            PromptItem item = new PromptItem
            {
                Id = GetString(root, "id"),
                Title = GetString(root, "title"),
                Category = GetString(root, "category"),
                Template = GetString(root, "prompt"),
                Icon = GetString(root, "icon")
            };

            if (root.TryGetProperty("inputs", out JsonElement inputs)
                && inputs.ValueKind == JsonValueKind.Array)
            {
                // Non-object entries and entries with a blank label are dropped. For example,
                // [{"label":"Topic","placeholder":"cats"}, "x", {"label":" "}] yields one field.
                item.InputFieldsX =
                    inputs.EnumerateArray()
                    .Where(input => input.ValueKind == JsonValueKind.Object)
                    .Select(input => new InputFieldItemX
                    {
                        Label = GetString(input, "label"),
                        Placeholder = GetString(input, "placeholder")
                    })
                    .Where(input => !string.IsNullOrWhiteSpace(input.Label))
                    .ToList();
            }

            if (string.IsNullOrWhiteSpace(item.Id))
            {
                // A missing id falls back to the file name, so x.json gets id "x".
                item.Id = Path.GetFileNameWithoutExtension(file);
            }

            if (string.IsNullOrWhiteSpace(item.Title)
                || string.IsNullOrWhiteSpace(item.Category)
                || string.IsNullOrWhiteSpace(item.Template))
            {
                // Without a title, category and prompt text the file yields no prompt, though
                // LoadPrompts has already marked its file name installed.
                return null;
            }

            // The id is also marked installed: a.json with id "youtube_cta" unlocks both "a" and
            // "youtube_cta".
            installedPacks.Add(item.Id);

            return new List<PromptItem> { item };
        }

        /// <summary>
        /// Returns "" when the property is missing or is not a string, so a number 5 gives "".
        /// Callers pass only JSON objects here.
        /// </summary>
        private static string GetString(JsonElement element, string propertyName)
        {
            if (element.TryGetProperty(propertyName, out JsonElement value)
                && value.ValueKind == JsonValueKind.String)
            {
                return value.GetString() ?? "";
            }

            return "";
        }

        /// <summary>
        /// Adds a locked placeholder prompt with no template for a pack that is not installed,
        /// creating the category list if needed. Its IsPro flag sends clicks to the web page
        /// instead of the input panel.
        /// </summary>
        private void AddProPreview(
    string category,
    string title,
    string requiredPack)
        {
            if (IsUnlocked(requiredPack))
            {
                return;
            }

            if (!promptData.ContainsKey(category))
            {
                promptData[category] = new List<PromptItem>();
            }

            promptData[category].Add(
                new PromptItem
                {
                    Title = title,
                    IsPro = true,
                    Icon = "🔒",
                    RequiredPack = requiredPack
                });
        }
    }
}
