using System.Windows;
using torteRio.CustomControls.MsgBox;
using torteRio.Models;
using torteRio.Src.Repository;

namespace torteRio.Views
{
    /// <summary>
    /// Sign-in: on success Global.Member is the signed-in member and the dialog answers true.
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }

        private async void Ok_Click(object sender, RoutedEventArgs e)
        {
            if (!await MemberRepository.PassLogin(idBox.Text, passwordBox.Password))
            {
                MsgBox.Show("아이디 또는 비밀번호가 맞지 않습니다.");
                return;
            }

            Global.Member = await MemberRepository.GetMember(idBox.Text);
            DialogResult = true;
        }
    }
}
