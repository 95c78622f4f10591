/*
 * Keeps a list of ink-canvas pages, each created from a bitmap, plus a current page index used for
 * paging, deleting and exporting them. A parallel list of InkCanvasSupporter objects is kept in
 * step with the pages through the Items CollectionChanged handler. CurrentInkCanvasSupporter and
 * CurrentItem both read their list at Index, so the two lists must stay in the same order. Derived
 * values such as PageText and CurrentItem are not stored; the Index and Items setters raise change
 * notifications for them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using torteRio.CustomControls.MsgBox;
using torteRio.Models;
using torteRio.Src.UserControls.InkCanvasEx;
using torteRio.ViewModels.Base;

namespace torteRio.ViewModels
{
    /// <summary>
    /// 다중 이미지 관리 + 잉크 캔버스.
    /// DupleInkCanvasEx 용 뷰모델입니다.
    /// </summary>
    public class MultiInkCanvasViewModel : BaseViewModel
    {
        /// <summary>
        /// Raw page position; reads go through Index, which caps it at the page count.
        /// </summary>
        private int index;

        public MultiInkCanvasViewModel()
        {
            Items = new ObservableCollection<BaseInkCanvasEx>();
            Suppoters = new List<InkCanvasSupporter>();
            // Subscribed to the collection created here only; the supporter list follows this
            // collection.
            Items.CollectionChanged += Items_CollectionChanged;
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Supporters are appended, matching Items.Add, which also appends, so
                    // positions line up.
                    foreach (var item in e.NewItems)
                        Suppoters.Add(new InkCanvasSupporter()
                        {
                            BaseInkCanvasEx = (BaseInkCanvasEx)item,
                        });
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        // Matched by reference to the removed canvas; if none is found, Find
                        // returns null and Remove does nothing.
                        var find = Suppoters.Find(s => s.BaseInkCanvasEx == item);
                        Suppoters.Remove(find);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Items.Clear raises Reset, so ClearItems empties the supporters too.
                    Suppoters.Clear();
                    break;
            }
        }

        public void ClearItems()
        {
            // Each canvas is cleared before the collection is emptied. Index is then set to 0, but
            // with no pages the setter leaves the field unchanged; the getter still reports 0
            // because it caps the field at the count.
            ClearCanvasBitmap(Items.ToArray());
            Items.Clear();
            Index = 0;
        }

        /// <summary>
        /// 이미지 쌓아놓기.
        /// </summary>
        /// <param name="bitmap"></param>
        public void AddItem(Bitmap bitmap)
        {
            AddItem(bitmap, false);
            // Needed because on the first page Index is already 0, so the setter returns early and
            // would not refresh CurrentItem or PageText.
            OnPropertyChanges();
        }

        public void AddItem(Bitmap bitmap, bool createMoreIndex)
        {
            // With createMoreIndex the view moves to the new page: with 2 pages, index is 2, and
            // after the add Index = 2 shows page 3 of 3. Otherwise the view stays on the current
            // page.
            int index = createMoreIndex ? Items?.Count ?? 0 : Index;
            var item = new BaseInkCanvasEx()
            {
                Bitmap = bitmap,
            };
            Items.Add(item);
            Index = index;
        }


        /// <summary>
        /// 그림 추가
        /// </summary>
        /// <param name="tabletStrokes"></param>
        public void AddStrokes(TabletStrokes tabletStrokes)
        {
            // With no pages the strokes are ignored.
            if (CurrentItem != null)
                CurrentItem.SelectedStroke = tabletStrokes;
        }


        /// <summary>
        /// 서식지를 이미지로 불러오기
        /// </summary>
        /// <returns>List of Bitmap</returns>
        public async Task<List<Bitmap>> GetBitmaps()
        {
            var bitmaps = new List<Bitmap>();
            for (int i = 0; i < Items.Count; i++)
            {
                // Each page is made current in turn so CurrentItem returns it; Index is left on
                // the last page afterwards, and with no pages an empty list is returned.
                Index = i;
                await Task.Delay(1); // 이게 없으면 몇 페이지 일 때 Form Stroke 로 잡아오는지 대기 시간이 없어서 뜨지 않아서 null 뜸
                var bitmap = CurrentItem.GetBitmap();
                bitmaps.Add(bitmap);
            }
            return bitmaps;
        }

        private void OnPropertyChanges()
        {
            OnPropertyChanged(nameof(CurrentItem));
            OnPropertyChanged(nameof(PageText));
            OnPropertyChanged(nameof(CurrentInkCanvasSupporter));
        }

        private ICommand _addNewBitmapClicked;

        public ICommand AddNewBitmapClicked
        {
            get => _addNewBitmapClicked;
            set
            {
                if (Equals(_addNewBitmapClicked, value)) return;
                _addNewBitmapClicked = value;
                OnPropertyChanged(nameof(AddNewBitmapClicked));
            }
        }

        /// <summary>
        /// 추가 버튼 누를 때
        /// </summary>
        public event RoutedEventHandler AddButtonClicked;

        /// <summary>
        /// 몇 페이지.
        /// </summary>
        public int Page => Index + 1;

        /// <summary>
        /// 총 페이지 수
        /// </summary>
        public int TotalPage => Items?.Count ?? 1;

        /// <summary>
        /// e.g) 1 / 3
        /// </summary>
        public string PageText => $"{Page} / {TotalPage}";

        /// <summary>
        /// 페이지 처리입니다.
        /// <para>전 페이지, 이후 페이지 이동을 대신 수행합니다.</para>
        /// </summary>
        public int Index
        {
            get
            {
                int count = Items?.Count ?? -1;
                // Capped at count, not count - 1: after the last of 3 pages at index 2 is removed,
                // this returns 2 while only 2 pages remain, which DelImage corrects by stepping
                // back.
                return index <= count ? index : count;
            }
            set
            {
                // An equal value returns before any notification, including OnPropertyChanges.
                if (index == value) return;

                // Below zero clamps to the first page, so ToLeft on page 1 stays on page 1. Values
                // at or past Items.Count leave the field alone, so ToRight on the last page
                // changes nothing but still refreshes through OnPropertyChanges.
                if (value < 0)
                {
                    index = 0;
                    OnPropertyChanged(nameof(Page));
                    OnPropertyChanged(nameof(PageText));
                    OnPropertyChanged(nameof(CurrentInkCanvasSupporter));
                    OnPropertyChanged(nameof(CurrentItem));
                    OnPropertyChanged(nameof(DelImageCommand));
                    OnPropertyChanged(nameof(ToLeftCommand));
                    OnPropertyChanged(nameof(ToRightCommand));
                    OnPropertyChanged(nameof(Index));
                }
                else if (value < Items.Count)
                {
                    index = value;
                    OnPropertyChanged(nameof(Page));
                    OnPropertyChanged(nameof(PageText));
                    OnPropertyChanged(nameof(CurrentInkCanvasSupporter));
                    OnPropertyChanged(nameof(CurrentItem));
                    OnPropertyChanged(nameof(DelImageCommand));
                    OnPropertyChanged(nameof(ToLeftCommand));
                    OnPropertyChanged(nameof(ToRightCommand));
                    OnPropertyChanged(nameof(Index));
                }

                OnPropertyChanges();
            }
        }

        /// <summary>
        /// 스트로크가 있는 페이지가 하나라도 있으면 저장 가능한 상태로 보고 true
        /// </summary>
        public bool IsStrokeCollected => Items.Any(x => x.StrokesCount > 0);

        private List<InkCanvasSupporter> _suppoters;

        public List<InkCanvasSupporter> Suppoters
        {
            get => _suppoters;
            set
            {
                if (Equals(Suppoters, value)) return;
                _suppoters = value;
                OnPropertyChanged(nameof(CurrentInkCanvasSupporter));
                OnPropertyChanged(nameof(Suppoters));
            }
        }

        /// <summary>
        /// Relies on Suppoters holding one entry per page in the same order as Items.
        /// </summary>
        public InkCanvasSupporter CurrentInkCanvasSupporter => Suppoters?.Count > 0 ? Suppoters[Index] : null;

        /// <summary>
        /// 현재 Index 에 해당하는 Item. Binding Proerty 용
        /// </summary>
        public BaseInkCanvasEx CurrentItem => Items?.Count > 0 ? Items[Index] : null;

        private ObservableCollection<BaseInkCanvasEx> _items;

        /// <summary>
        /// 페이지 목록
        /// </summary>
        public ObservableCollection<BaseInkCanvasEx> Items
        {
            get => _items;
            set
            {
                if (Equals(Items, value)) return;
                _items = value;
                OnPropertyChanged(nameof(TotalPage));
                OnPropertyChanged(nameof(PageText));
                OnPropertyChanged(nameof(Index));
                OnPropertyChanged(nameof(Page));
                OnPropertyChanged(nameof(CurrentInkCanvasSupporter));
                OnPropertyChanged(nameof(CurrentItem));
                OnPropertyChanged(nameof(DelImageCommand));
                OnPropertyChanged(nameof(ToLeftCommand));
                OnPropertyChanged(nameof(ToRightCommand));
                OnPropertyChanged(nameof(IsStrokeCollected));
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// Each read builds a new RelayCommand instance.
        /// </summary>
        public ICommand ToLeftCommand => new RelayCommand<object>(ToLeft);
        public ICommand ToRightCommand => new RelayCommand<object>(ToRight);
        public ICommand AddCloneImageCommand => new RelayCommand<object>(AddButton_Clicked);
        public ICommand DelImageCommand => new RelayCommand<object>(DelImage);

        private void ToRight(object d)
        {
            Index++;
        }

        private void ToLeft(object d)
        {
            Index--;
        }

        private void DelImage(object d)
        {
            // Page 1 is the base image and is never removed; the user gets a message instead.
            if (Index == 0)
            {
                MsgBox.Show("기본 이미지는 삭제할 수 없습니다.");
                return;
            }

            if (CurrentItem != null)
            {
                // 화면에서 지우니까 같이 Clear 해서 비워줍니다.
                ClearCanvasBitmap(CurrentItem);
                Items.Remove(CurrentItem);
                // Example: with 3 pages, deleting page 3 at Index 2 leaves 2 pages, so Index steps
                // back to 1. Deleting page 2 leaves Index at 1, now pointing at the page that
                // followed, so only notifications are needed.
                if (Index > Items.Count - 1)
                    Index--;
                else
                    OnPropertyChanges();
            }
        }

        private void ClearCanvasBitmap(params BaseInkCanvasEx[] baseInkCanvases)
        {
            foreach (var item in baseInkCanvases)
                item.Clear();
        }


        #region 버튼 아이콘 가시성

        /// <summary>
        /// Collapsed until something else sets it.
        /// </summary>
        private Visibility _addButtonVisibility = Visibility.Collapsed;

        // 추가버튼 가시성
        public Visibility AddButtonVisibility
        {
            get => _addButtonVisibility;
            set
            {
                if (_addButtonVisibility == value) return;
                _addButtonVisibility = value;
                OnPropertyChanged(nameof(AddButtonVisibility));
            }
        }

        private void AddButton_Clicked(object d)
        {
            // Raised with this view model as sender and null arguments; subscribers decide which
            // page to add.
            AddButtonClicked?.Invoke(this, null);
        }

        #endregion

    }
}
